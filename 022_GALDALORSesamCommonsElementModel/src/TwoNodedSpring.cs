/*
 * Represents a two-node spring whose stiffness matrix is looked up by the material number in its
 * element reference. It contributes an empty mass matrix. Label position and load case queries
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class TwoNodedSpring : Element
    {
        public ElementStiffnessMatrix StiffnessMatrix { get; set; }

        public static int GetNumberOfNodes(int eltyp)
        {
            // Type code 40 is the only one that gives two nodes. Every other code returns 0.
            return eltyp == 40 ? 2 : 0;
        }

        public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = null)
        {
            // A new, empty MassMatrix is returned, whatever cross section or density is passed.
            return new MassMatrix();
        }

        public override IEnumerable<LabelPosition> GetLabelPositions(SuperElement parent, int loadCase)
        {
            throw new NotSupportedException();
        }

        public override bool IsContainedInLoadCase(int llc)
        {
            throw new NotSupportedException();
        }

        internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
        {
            base.SetReferences(elref, temporaryData);

            // When MatNo is zero or negative, no lookup happens and StiffnessMatrix keeps its
            // earlier value, null for a new spring.
            if (elref.MatNo > 0)
            {
                StiffnessMatrix = temporaryData.GetStiffnessMatrix(elref.MatNo);
            }
        }
    }
}
