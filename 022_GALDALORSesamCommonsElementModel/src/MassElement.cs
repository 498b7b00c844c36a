using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Base clase for both 1-node and 2-node mass elements.
	/// </summary>
	public abstract class MassElement : Element
	{
		/// <summary>
		/// Returns the number of nodes for the given element type.
		/// </summary>
		public static int GetNumberOfNodes(int eltyp)
		{
			// Only type 11 is handled here; others return 0.
			if (eltyp == 11)
			{
				// 1-Noded Mass Element
				return 1;
			}
			return 0;
		}

		#region Overrides of Element

		public override IEnumerable<LabelPosition> GetLabelPositions(SuperElement parent, int loadCase)
		{
			// Label positions sit at the nodes themselves, with no offset and no directions set.
			var elementPoints = NodeIndices.Select((nodeIndex, i) => parent.GetNodePoint(nodeIndex)).ToList();

			for (int i = 0; i < elementPoints.Count; i++)
			{
				var position = elementPoints[i];

				yield return new LabelPosition
				{
					Position = position
				};
			}
		}

		#endregion
	}
}
