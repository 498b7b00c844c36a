using System.IO;

namespace MELVENIX.Sesam.Commons.IO.Hydro.WamitFiles
{
    /// <summary>
    /// Reads the header of a Wamit file and returns its panel count.
    /// </summary>
    public interface IWamitFileHeaderParser
    {
        /// <summary>
        /// Reads the number panels defined in the Wamit file
        /// </summary>
        /// <returns>Amount of panels for the storng/weak</returns>
        int ParseHeader(StreamReader reader);
    }
}
