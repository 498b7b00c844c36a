using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// 2-node mass element.
    ///  </summary>
    public class TwoNodedMassElement: MassElement
    {  
        public TwoNodedElementMassMatrix ElementMassMatrix { get; private set; }

        /// <summary>
        /// Each node's 6x6 matrix is placed at its node. With a cross section only the nodes on its
        /// negative side count, as for one-node mass elements. Returns null when no mass data was
        /// loaded.
        /// </summary>
        public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = default(double?))
        {
            if (ElementMassMatrix == null)
                return null;

            var nodeMatrices = new[] { ElementMassMatrix.MassMatrix1, ElementMassMatrix.MassMatrix2 };
            var result = new MassMatrix();
            for (int i = 0; i < nodeMatrices.Length; i++)
            {
                Point3D position = parent.GetNodePoint(NodeIndices[i]);
                if (crossSection.HasValue && crossSection.Value.GetPointSide(position) >= 0)
                    continue;
                result.AddPointMass(position, MassMatrix.FromMatrix(nodeMatrices[i]));
            }

            return result;
        }

        public override bool IsContainedInLoadCase(int llc)
        {
            return llc == 0;
        }

        internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
        {
            base.SetReferences(elref, temporaryData);

            if (elref.MatNo > 0)
            {
                ElementMassMatrix = temporaryData.GetMassElement(elref.MatNo) as TwoNodedElementMassMatrix;
            }
        }
    }
}
