namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Specifies the type of an element.
	/// </summary>
	public enum ElementType
	{
		/// <summary>
		/// PBEP - Beam element with plastic bending moment - linear
		/// </summary>
		BEPS = 2,
		 /// <summary>
		 /// Soil element (curvilinear) and shell element bedded on stiffness distributed over the element side(s)
		 ///</summary>
		CSTA = 3,
		/// <summary>
		/// PILI - Bar element ('shortbeam element') - linear
		/// </summary>
		ILST = 6,
		/// <summary>
		/// Plane stress element, Q8MEM - quadratic
		/// </summary>
		IQQE = 8,
		/// <summary>
		/// Plate element, Q4PLBE/Q4PLSH - linear
		/// </summary>
		LQUA = 9,
		/// <summary>
		/// Bar element, Truss element - linear
		/// </summary>
		TRUSS = 10,
		/// <summary>
		/// Mass element - linear
		/// </summary>
		GMAS = 11,
		/// <summary>
		/// Boundary or interconnect element - linear
		/// </summary>
		GLMA = 12,
		/// <summary>
		/// Mass element for dynamic calculations - linear
		/// </summary>
		GLDA = 13,
		/// <summary>
		/// Beam element (BEAM) - linear
		/// </summary>
		BEAS = 15,
		/// <summary>
		/// Value 16 has no description; the numeric values are element type codes and must not be
		/// renumbered.
		/// </summary>
		AXIS = 16,
		/// <summary>
		/// Axisymmetric solid element for dynamic calculations - linear
		/// </summary>
		AXDA = 17,
		/// <summary>
		/// Boundary or coupling element - linear
		/// </summary>
		GSPR = 18,
		/// <summary>
		/// Gaps in the numbering, such as 39 and 45 to 50, are codes with no member; values are
		/// matched by number, not position.
		/// </summary>
		GDAM = 19,
		/// <summary>
		/// Brick element with eight corner nodes (HEXEX8) - linear
		/// </summary>
		IHEX = 20,
		/// <summary>
		/// LHEX and SECB carry codes 21 and 22 with no description.
		/// </summary>
		LHEX = 21,
		SECB = 22,
		/// <summary>
		/// Boundary interconnection element - linear
		/// </summary>
		BTSS = 23,
		/// <summary>
		///  Shell element (QUAM) - linear
		/// </summary>
		FQUS = 24,
		/// <summary>
		/// Shell element (TRIM) - linear
		/// </summary>
		FTRS = 25,
		/// <summary>
		/// Shell element (PSHELL) - linear
		/// </summary>
		SCTS = 26,
		/// <summary>
		/// Shell element (TRIPSA/TRIPSR) - quadratic
		/// </summary>
		MCTS = 27,
		/// <summary>
		/// Shell element (PSHELL) - linear
		/// </summary>
		SCQS = 28,
		/// <summary>
		/// Shell element (QUAPSA/QUAPSR) - quadratic
		/// </summary>
		MCQS = 29,
		/// <summary>
		/// Element with eight corner nodes (PRMD12) - linear
		/// </summary>
		IPRI = 30,
		/// <summary>
		/// Element with eight corner nodes (HEXEX8) - linear
		/// </summary>
		ITET = 31,
		/// <summary>
		/// Element with six corner nodes (PRMQ18) - quadratic
		/// </summary>
		TPRI = 32,
		/// <summary>
		/// Element with four corner nodes (HEXEX4)  - linear
		/// </summary>
		TETR = 33,
		/// <summary>
		/// LCTS and LCQS carry codes 34 and 35 with no description.
		/// </summary>
		LCTS = 34,
		LCQS = 35,
		/// <summary>
		/// Point element for cross-section checks - linear
		/// </summary>
		TRSI36 = 36,
		/// <summary>
		/// Line element for cross-section checks - linear
		/// </summary>
		TRSI37 = 37,
		/// <summary>
		/// Area element for cross-section checks - linear
		/// </summary>
		TRSI38 = 38,
		/// <summary>
		/// Codes 40 to 44 and 51 to 53 have no description.
		/// </summary>
		GLSH = 40,
		AXCS = 41,
		AXLQ = 42,
		AXLS = 43,
		AXQQ = 44,
		CTCP = 51,
		CTCL = 52,
		CTAL = 53,
		/// <summary>
		/// Contact element for contact between two triangular plane shell elements
		/// </summary>
		CTCC = 54,
		/// <summary>
		/// Contact element for contact between a triangular plane A-shell and a plane Q-shell element
		/// </summary>
		CTAQ = 55,
		/// <summary>
		/// Contact element for contact between a triangular plane L-shell and a quadrilateral plane Q-shell element
		/// </summary>
		CTLQ = 56,
		/// <summary>
		/// Contact element for contact between two quadrilateral plane contact Q-shell elements
		/// </summary>
		CTCQ = 57,
		/// <summary>
		/// Contact element for contact between two quadrilateral plane contact M-shell elements
		/// </summary>
		CTMQ = 58,
		/// <summary>
		/// Shell element (TRIA) - linear
		/// </summary>
		FTAS = 59,
		/// <summary>
		/// Shell element (QUAD) - linear
		/// </summary>
		FQUS2 = 60,
		/// <summary>
		/// Shell element (Q8CYL) - quadratic
		/// </summary>
		HCQS = 61,
		/// <summary>
		/// User defined element with hyperelastic material model suitable for large strains
		/// similar to rubber and porous materials like foam etc. Max 200 dof per element.
		/// </summary>
		MATR = 70,
		/// <summary>
		/// GHEX100 and GHEX163 use their own numeric codes, so the name suffix equals the value.
		/// </summary>
		GHEX100 = 100,
		GHEX163 = 163,
		/// <summary>
		/// UNDEF is 999, outside every other code, and stands for an unrecognised element type.
		/// </summary>
		UNDEF = 999
	}
}
