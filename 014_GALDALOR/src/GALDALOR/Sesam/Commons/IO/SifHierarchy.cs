/*
 * Builds a tree of superelements from the HIERARCH cards of one SIF file. Each node takes its
 * transform from the HSUPTRAN card whose reference matches the node's. Load returns null unless
 * there is exactly one IDENT card and both the HIERARCH and HSUPTRAN groups exist.
 * GetUniqueChildSuperElements then yields every distinct superelement type in the tree, the root's
 * included.
 */
namespace GALDALOR.Sesam.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Collections.ObjectModel;
	using System.Collections;
	using OBBEBEX.One.Geometry;

	[Obsolete("Use ElementModel instead", false)]
	public class SifHierarchy
	{
		/// <summary>
		/// Filled from Transform on the first read of InverseTransform and kept after that.
		/// </summary>
		private Matrix3D inverseTransform;

		public SifHierarchy(int seltyp)
		{
			Children = new Collection<SifHierarchy>();
			SuperElementType = seltyp;
		}

		public Collection<SifHierarchy> Children { get; private set; }

		public OBBEBEX.One.Geometry.Matrix3D InverseTransform
		{
			get
			{
				if (inverseTransform is null)
				{
					inverseTransform = Transform.Inverse();
				}

				return inverseTransform;
			}
		}

		public int SuperElementType { get; set; }

		public OBBEBEX.One.Geometry.Matrix3D Transform { get; set; } = OBBEBEX.One.Geometry.Matrix3D.Identity;

		public static SifHierarchy Load(SifFile file)
		{
			SifFile.SifCardCollection idents = file.GetCards("IDENT");
			if (idents == null || idents.Count != 1)
			{
				return null;
			}

			SifFile.SifCardCollection hierarchies = file.GetCards("HIERARCH");
			if (hierarchies == null)
				return null;

			SifFile.SifCardCollection transforms = file.GetCards("HSUPTRAN");
			if (transforms == null)
				return null;

			var map = new Dictionary<int, SifHierarchy>();
			SifHierarchy topNode = null;
			foreach (SifCard hierarchy in hierarchies)
			{
				// Fields used: 1 is this node's index (the map key), 2 is its superelement type, 5
				// is the transformation reference and 6 is the parent's index, with 0 meaning top.
				// A parent's card must come before its children's, or map[parentIndex] throws; a
				// repeated index makes map.Add throw.
				int parentsel = (int)hierarchy[1];
				int seltyp = (int)hierarchy[2];
				int tref = (int)hierarchy[5];
				int parentIndex = (int)hierarchy[6];

				// If no HSUPTRAN card has tref in Data[1], the node keeps the identity transform.
				SifCard transform = transforms.FirstOrDefault(card => (int)card.Data[1] == tref);
				var h = new SifHierarchy(seltyp);
				map.Add(parentsel, h);

				if (parentIndex == 0)
				{
					// If several cards have parent 0, the last one read becomes the returned root.
					topNode = h;
				}
				else
				{
					map[parentIndex].Children.Add(h);
				}

				if (transform != null)
				{
					h.Transform = CreateTransform(transform);
				}
			}

			return topNode;
		}

		public IEnumerable<int> GetUniqueChildSuperElements()
		{
			var set = new HashSet<int>();
			AddUniqueSuperElements(this, set);
			return set;
		}

		public override string ToString()
		{
			return SuperElementType.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		private static void AddUniqueSuperElements(SifHierarchy parent, HashSet<int> buffer)
		{
			// Depth-first walk into one shared set. A root of type 1 with children 2, 2 and 3
			// yields {1, 2, 3}.
			if (!buffer.Contains(parent.SuperElementType))
				buffer.Add(parent.SuperElementType);

			foreach (SifHierarchy child in parent.Children)
			{
				AddUniqueSuperElements(child, buffer);
			}
		}

		private static OBBEBEX.One.Geometry.Matrix3D CreateTransform(SifCard c)
		{
			// Uses the sixteen values Data[2] to Data[17], after the reference in Data[1], in card
			// order.
			return new OBBEBEX.One.Geometry.Matrix3D(
				c.Data[2],
				c.Data[3],
				c.Data[4],
				c.Data[5],
				c.Data[6],
				c.Data[7],
				c.Data[8],
				c.Data[9],
				c.Data[10],
				c.Data[11],
				c.Data[12],
				c.Data[13],
				c.Data[14],
				c.Data[15],
				c.Data[16],
				c.Data[17]);
		}
	}
}
