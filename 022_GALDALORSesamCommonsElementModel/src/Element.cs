/*
 * Abstract base for finite elements that stores only node indices into a parent SuperElement, plus
 * type, numbers and material, so every point, bound and size query asks the parent to resolve
 * those indices. Subclasses must supply the mass matrix, load-case membership and label positions;
 * the other virtual queries default to doing nothing or returning null. SetReferences runs during
 * loading to attach data looked up by number.
 */
using System.Collections.Generic;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	public abstract class Element : IElement
	{
		public virtual void AddDummyHydroPressure(int llc, int side, double load)
		{
		}

		public virtual Rect3D GetBounds(SuperElement parent)
		{
			return Rect3D.Union(GetPoints(parent));
		}

		public double GetDiameterFast(SuperElement parent)
		{
			// Length of the bounding-box diagonal, a cheap size estimate: bounds from (0,0,0) to
			// (3,4,0) give 5.
			Rect3D bounds = GetBounds(parent);
			return (bounds.P1 - bounds.P2).Length;
		}

		public virtual void GetFaces(int llc, IList<int[]> faces)
		{
		}

		public virtual IList<Ray3D> GetHydroPressureArrows(SuperElement parent, int lc)
		{
			return null;
		}

		public virtual int[] GetLines(int llc)
		{
			return null;
		}

		public abstract MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = default(double?));

		public int GetNumberOfNodes()
		{
			return NodeIndices.Length;
		}

		public Point3D[] GetPoints(SuperElement parent)
		{
			return GetPoints(parent, NodeIndices);
		}

		public Point3D[] GetPoints(SuperElement parent, IList<int> nodeIndices)
		{
			return parent.GetNodePoints(nodeIndices);
		}

		public virtual int[] GetTriangles(int llc)
		{
			return null;
		}

		public abstract bool IsContainedInLoadCase(int llc);

		internal virtual void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
		{
			// Mass elements, ground springs and two-noded springs return before the material
			// lookup, so their Material stays unset; the GroundSpring and OneNodedMassElement
			// overrides use MatNo for a stiffness or mass matrix instead.
			if (this is MassElement)
			{
				return;
			}

			if (this is GroundSpring)
			{
				return;
			}
			if (this is TwoNodedSpring)
			{
				return;
			}
			int matNo = elref.MatNo;
			// A MatNo of 0 or less leaves Material as it was.
			if (matNo > 0)
			{
				Material = temporaryData.GetMaterial(matNo);
			}
		}

		public int ElementNumber { get; set; }
		public ElementType ElementType { get; set; }
		public string ElementTypeName
		{
			get { return ElementTypeHelper.GetElementTypeDescription(ElementType); }
		}

		public int ExternalElementNumber { get; set; }
		public Material Material { get; set; }
		public int[] NodeIndices { get; set; }

		protected int ToNodeIndex(int localIndex)
		{
			return NodeIndices[localIndex];
		}

		protected int[] ToNodeIndices(IList<int> localIndices)
		{
			// Maps positions within this element to global node indices, e.g. NodeIndices
			// {10,20,30} with local {2,0} gives {30,10}; a local index past the node count throws.
			var nodeIndices = new int[localIndices.Count];
			for (var i = 0; i < localIndices.Count; i++)
			{
				nodeIndices[i] = ToNodeIndex(localIndices[i]);
			}
			return nodeIndices;
		}

		public string GetTypeDescription()
		{
			return ElementTypeHelper.GetElementTypeDescription(ElementType);
		}

		public override string ToString()
		{
			return ElementType.ToString();
		}

		public class LabelPosition
		{
			public Vector3D Normal { get; set; }
			public Point3D Position { get; set; }
			public Vector3D TextDirection { get; set; }
			public Vector3D UpDirection { get; set; }
		}

		#region Overrides of Element
		public abstract IEnumerable<LabelPosition> GetLabelPositions(SuperElement parent, int loadCase);

		#endregion
	}
}
