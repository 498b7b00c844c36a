namespace GALDALOR.Sesam.Commons.ElementModel
{
    #region Using Directives


    using GALDALOR.Sesam.Commons.IO;

    #endregion

    /// <summary>
    /// Creates an element from a SIF card.
    /// </summary>
    public static class ElementFactory
    {
        #region Public Methods and Operators

        /// <summary>
        /// Creates an element from the based on the card.
        /// </summary>
        /// <param name="card">
        /// The SIF card.
        /// </param>
        /// <returns>
        /// The element.
        /// </returns>
        public static Element CreateElement(SifCard card)
        {
            Element element = null;

            // Field 2 of the card holds the element type code, field 1 the element number and
            // field 0 the external number.
            var elementType = (int)card[2];
            /*
             * Currently we do not support create of everything, so we need to check everything one by one.
             */
            var numberOfNodesInQuad = Plate.GetNumberOfNodes(elementType);
            // The checks are not exclusive: each later match overwrites the element, so if two
            // families report nodes for the same type code, the last check wins.
            if (numberOfNodesInQuad > 0)
            {
                element = CreatePlate(card, numberOfNodesInQuad);
            }

            var numberOfNodesInHexa = Solid.GetNumberOfNodes(elementType);
            if (numberOfNodesInHexa > 0)
            {
                element = CreateSolid(card, numberOfNodesInHexa);
            }

            var numberOfNodesInLine = Beam.GetNumberOfNodes(elementType);
            if (numberOfNodesInLine > 0)
            {
                element = CreateBeam(card, numberOfNodesInLine);
            }

            var numberOfNodesInMassElement = MassElement.GetNumberOfNodes(elementType);
            if (numberOfNodesInMassElement > 0)
            {
                element = CreateMassElement(card, numberOfNodesInMassElement);
            }

            var numberOfNodesInGroundSpring = GroundSpring.GetNumberOfNodes(elementType);
            if (numberOfNodesInGroundSpring > 0)
            {
                // Ground and two-noded springs share one builder, which picks the class from the
                // node count (1 or 2).
                element = CreateSpringElement(card, numberOfNodesInGroundSpring);
            }

            var numberOfNodesInTwoNodedSpring = TwoNodedSpring.GetNumberOfNodes(elementType);
            if (numberOfNodesInTwoNodedSpring > 0)
            {
                element = CreateSpringElement(card, numberOfNodesInTwoNodedSpring);
            }

            // A null element means the type code matched no family or the card was too short; the
            // caller receives null with no numbers set.
            if (element != null)
            {
                // The type and numbers are set only after creation, so the builders need not know
                // them.
                element.ElementType = (ElementType)elementType;
                element.ElementNumber = (int)card[1];
                element.ExternalElementNumber = (int)card[0];
            }

            return element;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a spring element.
        /// </summary>
        /// <param name="gelmnt">
        /// The SIF card with element information.
        /// </param>
        /// <param name="nnodes">
        /// The number of nodes.
        /// </param>
        /// <returns>
        /// The element with nodes defined.
        /// </returns>
        private static Element CreateSpringElement(SifCard gelmnt, int nnodes)
        {
            Element el = null;
            if (nnodes == 1)
            {
                el = new GroundSpring();
            }

            if (nnodes == 2)
            {
                el = new TwoNodedSpring();
            }

            if (el != null)
            {
                // Node numbers start at field 4, so the card needs at least nnodes + 4 fields; for
                // 2 nodes that is 6.
                if (gelmnt.Length < nnodes + 4)
                {
                    return null;
                }

                el.NodeIndices = new int[nnodes];
                for (var i = 0; i < nnodes; i++)
                {
                    // Node numbers on the card count from 1; the stored indices count from 0, so
                    // node 7 becomes index 6.
                    el.NodeIndices[i] = (int)gelmnt[i + 4] - 1;
                }
            }

            return el;
        }

        /// <summary>
        /// Creates the beam element.
        /// </summary>
        /// <param name="gelmnt">
        /// The SIF card with element information.
        /// </param>
        /// <param name="nnodes">
        /// The number of nodes.
        /// </param>
        /// <returns>
        /// The beam element.
        /// </returns>
        private static Beam CreateBeam(SifCard gelmnt, int nnodes)
        {
            var el = new Beam();
            if (gelmnt.Length < nnodes + 4)
            {
                return null;
            }

            el.NodeIndices = new int[nnodes];
            for (var i = 0; i < nnodes; i++)
            {
                el.NodeIndices[i] = (int)gelmnt[i + 4] - 1;
            }

            return el;
        }

        /// <summary>
        /// Creates the mass element.
        /// </summary>
        /// <param name="gelmnt">
        /// The SIF card with element information.
        /// </param>
        /// <param name="nnodes">
        /// The number of nodes.
        /// </param>
        /// <returns>
        /// The mass element.
        /// </returns>
        private static MassElement CreateMassElement(SifCard gelmnt, int nnodes)
        {
            MassElement el = null;
            // Only the one-noded mass element is built; any other node count returns null.
            if (nnodes == 1)
            {
                el = new OneNodedMassElement();
            }

            if (el != null)
            {
                if (gelmnt.Length < nnodes + 4)
                {
                    return null;
                }

                el.NodeIndices = new int[nnodes];
                for (var i = 0; i < nnodes; i++)
                {
                    el.NodeIndices[i] = (int)gelmnt[i + 4] - 1;
                }
            }

            return el;
        }

        /// <summary>
        /// Creates the plate element.
        /// </summary>
        /// <param name="gelmnt">
        /// The SIF card with element information.
        /// </param>
        /// <param name="nnodes">
        /// The number of nodes.
        /// </param>
        /// <returns>
        /// The plate element.
        /// </returns>
        private static Plate CreatePlate(SifCard gelmnt, int nnodes)
        {
            var el = new Plate();
            if (gelmnt.Length < nnodes + 4)
            {
                return null;
            }

            el.NodeIndices = new int[nnodes];
            for (var i = 0; i < nnodes; i++)
            {
                el.NodeIndices[i] = (int)gelmnt[i + 4] - 1;
            }

            return el;
        }

        /// <summary>
        /// Creates the solid element.
        /// </summary>
        /// <param name="gelmnt">
        /// The SIF card with element information.
        /// </param>
        /// <param name="nnodes">
        /// The number of nodes.
        /// </param>
        /// <returns>
        /// The solid element.
        /// </returns>
        private static Solid CreateSolid(SifCard gelmnt, int nnodes)
        {
            var el = new Solid();
            if (gelmnt.Length < nnodes + 4)
            {
                return null;
            }

            el.NodeIndices = new int[nnodes];
            for (var i = 0; i < nnodes; i++)
            {
                el.NodeIndices[i] = (int)gelmnt[i + 4] - 1;
            }

            return el;
        }

        #endregion
    }
}
