/*
 * Turns ElementType values into readable names for display and flags which types the element model
 * can handle. GetElementTypeDescription tries the named cases first, then a numbered general
 * hexahedron text, then a fixed unknown text, so it never returns null. IsTypeSupported is a
 * separate whitelist, so a type can have a description and still be unsupported.
 */
using System;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	public static class ElementTypeHelper
	{
		/// <summary>
		/// Named cases win over the numeric range check below, so only values with no case here
		/// reach it.
		/// </summary>
		public static string GetElementTypeDescription(ElementType elementType)
		{
			switch (elementType)
			{
				case ElementType.BEPS:
					return "Beam Element for Plane Systems";
				case ElementType.CSTA:
					return "Plane Constant Strain Triangle";
				case ElementType.ILST:
					return "Plane Linear Strain Triangle";
				// IQQE and LQUA share the same text, so the description alone cannot tell them
				// apart.
				case ElementType.IQQE:
					return "Plane Quadrilateral Membrane Element";
				case ElementType.LQUA:
					return "Plane Quadrilateral Membrane Element";
				case ElementType.TRUSS:
					return "Truss Element";
				case ElementType.GMAS:
					return "1-Noded Mass Element";
				case ElementType.GLMA:
					return "General 2-Noded Mass Element";
				case ElementType.GLDA:
					return "General 2-Noded Damping Element";
				case ElementType.BEAS:
					return "Beam Element";
				case ElementType.AXIS:
					return "Axial Spring";
				case ElementType.AXDA:
					return "Axial Damper";
                case ElementType.GSPR:
					return "Ground Spring";
				case ElementType.GDAM:
					return "Damper to Ground";
				case ElementType.IHEX:
					return "Isoparametric Hexahedron";
				case ElementType.LHEX:
					return "Linear Hexahedron";
				case ElementType.SECB:
					return "Subparametric Curved Beam";
				case ElementType.BTSS:
					return "Subparametric General Curved Beam";
				case ElementType.FQUS:
					return "Flat Quadrilateral Thin Shell";
				case ElementType.FTRS:
					return "Flat Triangular Thin Shell";
				case ElementType.SCTS:
					return "Subparametric Curved Triangular Shell";
				case ElementType.MCTS:
					return "Subparametric Multilayered Curved Triangular Shell";
				case ElementType.SCQS:
					return "Subparametric Curved Quadrilateral Shell";
				case ElementType.MCQS:
					return "Subparametric Multilayered Curved Quadrilateral Shell";
				case ElementType.IPRI:
					return "Isoparametric Prism";
				case ElementType.ITET:
					return "Isoparametric Tetrahedron";
				case ElementType.TPRI:
					return "Triangular Prism";
				case ElementType.TETR:
					return "Tetrahedron";
				case ElementType.LCTS:
					return "Subparametric Layered Curved Triangular Shell";
				case ElementType.LCQS:
					return "Subparametric Layered Curved Quadrilateral Shell";
				// The three transition types differ in the text only by their degree-of-freedom
				// count.
				case ElementType.TRSI36:
					return "Transition Element between Solids and Shells (57 dof)";
				case ElementType.TRSI37:
					return "Transition Element between Solids and Shells (54 dof)";
				case ElementType.TRSI38:
					return "Transition Element between Solids and Shells (51 dof)";
				case ElementType.GLSH:
					return "General 2-Noded Spring/Shim Element";
				case ElementType.AXCS:
					return "Axisymmetric Constant Strain Triangle";
				case ElementType.AXLQ:
					return "Axisymmetric Constant Strain Quadrilateral";
				case ElementType.AXLS:
					return "Axisymmetric Linear Strain Triangle";
				case ElementType.AXQQ:
					return "Axisymmetric Linear Strain Quadrilateral";
				// Contact element texts give the total node count and its split between the two
				// sides, e.g. 16 noded as 8+8.
				case ElementType.CTCP:
					return "2 noded (1+1) Contact Element";
				case ElementType.CTCL:
					return "4 noded (2+2) Contact Element";
				case ElementType.CTAL:
					return "4 noded (2+2) Axisymmetric Contact Element";
				case ElementType.CTCC:
					return "6 noded (3+3) Contact Element";
				case ElementType.CTAQ:
					return "6 noded (3+3) Axisymmetric Contact Element";
				case ElementType.CTLQ:
					return "8 noded (4+4) Contact Element";
				case ElementType.CTCQ:
					return "16 noded (8+8) Contact Element";
				case ElementType.CTMQ:
					return "18 noded (9+9) Contact Element";
				case ElementType.FQUS2:
					return "Quad flat thin shell 2";
				case ElementType.HCQS:
					return "Heterosis Curved Quadrilateral Shell";
				case ElementType.MATR:
					return "General Matrix Element";
				// UNDEF has its own text, distinct from the unknown-type fallback at the end.
				case ElementType.UNDEF:
					return "Undefined";
			}

			// Unnamed codes from 100 to 163 inclusive are reported with their number, e.g. 120
			// gives "General Hexahedron ELTYP=120"; 99 or 164 fall through.
			if ((int)elementType >= 100 && (int)elementType <= 163)
			{
				return string.Format("General Hexahedron ELTYP={0}", (int)elementType);
			}

			// Any other value, including an arbitrary integer cast to ElementType, ends here
			// instead of throwing.
			return "Unknown Element Type";
		}
		/// <summary>
		/// Returns true for exactly 16 types; all others, including TRUSS, GLMA, SECB and UNDEF,
		/// are unsupported even though they have descriptions.
		/// </summary>
		public static bool IsTypeSupported(ElementType elementType)
		{
			switch (elementType)
			{
				case ElementType.GMAS:// 1-Noded Mass Element
				case ElementType.BEAS:// Beam Element
				case ElementType.GSPR:// Ground Spring
				case ElementType.IHEX:// Isoparametric Hexahedron
				case ElementType.LHEX:// Linear Hexahedron
				case ElementType.BTSS:// Subparametric General Curved Beam
				case ElementType.FQUS:// Flat Quadrilateral Thin Shell
				case ElementType.FTRS:// Flat Triangular Thin Shell
				case ElementType.SCTS:// Subparametric Curved Triangular Shell
				case ElementType.MCTS:// Subparametric Multilayered Curved Triangular Shell
				case ElementType.SCQS:// Subparametric Curved Quadrilateral Shell
				case ElementType.MCQS:// Subparametric Multilayered Curved Quadrilateral Shell
				case ElementType.IPRI:// Isoparametric Prism
				case ElementType.ITET:// Isoparametric Tetrahedron
				case ElementType.TPRI:// Triangular Prism
				case ElementType.TETR:// Tetrahedron
					return true;
				// A new element type is rejected until it is added to the cases above.
				default:
					return false;
			}
		}
    }
}
