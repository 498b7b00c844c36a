/*
 * Single-node spring to ground that carries a stiffness matrix instead of a material and has no
 * mass, labels or load-case membership.
 */
using System;
using System.Collections.Generic;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// 1-Noded Ground spring
	/// </summary>
	public class GroundSpring : Element
	{
		public ElementStiffnessMatrix StiffnessMatrix { get; set; }

		/// <summary>
		/// Returns the number of nodes for the given element type.
		/// </summary>
		public static int GetNumberOfNodes(int eltyp)
		{
			// Only element type 18 is recognised; 0 tells the caller the type is not a ground
			// spring.
			if (eltyp == 18)
			{
				// Ground spring
				return 1;
			}
			return 0;
		}

		#region Overrides of Element

		public override IEnumerable<LabelPosition> GetLabelPositions(SuperElement parent, int loadCase)
		{
			throw new NotSupportedException();
		}

		public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = default(double?))
		{
			// Cannot calculate mass..
			return new MassMatrix();
		}

		public override bool IsContainedInLoadCase(int llc)
		{
			throw new NotSupportedException();
		}

		internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
		{
			// The base call returns early for ground springs, so MatNo is used only to pick the
			// stiffness matrix.
			base.SetReferences(elref, temporaryData);
			if (elref.MatNo > 0)
			{
				StiffnessMatrix = temporaryData.GetStiffnessMatrix(elref.MatNo);
			}
		}

		#endregion
	}
}
