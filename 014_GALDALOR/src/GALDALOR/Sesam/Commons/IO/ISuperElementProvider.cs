using System.IO;

namespace GALDALOR.Sesam.Commons.IO
{
    /// <summary>
    /// Provider of super elements. 
    /// </summary>
    public interface ISuperElementProvider
    {
        /// <summary>
        /// Open access to a super element file.
        /// </summary>
        /// <param name="superElementNumber">The super element to open access to.</param>
        /// <returns>A stream giving access to the specified super element.</returns>
        Stream OpenElement(int superElementNumber);

        /// <summary>
        /// Gets the location of the SIF-file given by the specified
        /// super element number.
        /// </summary>
        /// <param name="superElementNumber">The super element number.</param>
        /// <returns>Where the super element file is located.</returns>
        string GetLocation(int superElementNumber);

        /// <summary>
        /// Number of the super element at the top of the hierarchy.
        /// </summary>
        int TopLevelSuperElementNumber { get; }
    }
}
