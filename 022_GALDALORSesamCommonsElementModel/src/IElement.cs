using OBBEBEX.Commons.Mathematics;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Provides some shared functionality for SuperElementModel Elements.
	/// </summary>
	public interface IElement
	{
		/// <summary>
		/// Gets the mass matrix of this element.
		/// </summary>
		/// <param name="parent">Thesuper element to look up nodes etc.</param>
		/// <param name="crossSection">The cross section to test if elements are in.</param>
		/// <returns>The mass matrix.</returns>
		MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = null);

		/// <summary>
		/// Returns line connectivity for the given load case index, defaulting to 0.
		/// </summary>
		int[] GetLines(int llc = 0);

		/// <summary>
		/// Returns triangle connectivity for the given load case index, defaulting to 0.
		/// </summary>
		int[] GetTriangles(int llc = 0);

		/// <summary>
		/// Return true if the element is contained in the load case, or if the element has no loads.
		/// </summary>
		/// <param name="llc">The load case index.</param>
		/// <returns>True if the element is contained in the load case, or if the element has no loads.</returns>
		bool IsContainedInLoadCase(int llc);
	}
}
