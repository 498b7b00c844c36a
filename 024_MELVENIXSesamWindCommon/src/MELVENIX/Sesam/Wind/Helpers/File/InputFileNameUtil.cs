using System.Globalization;
using System.IO;
using MELVENIX.Sesam.Wind.Logger;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// The names of the numbered input files of a workspace: number 0 is the file itself
    /// ("WAJAC.INP", "Framework_const.jnl"), number 3 is "WAJAC3.INP", "Framework_const3.jnl".
    /// </summary>
    public static class InputFileNameUtil
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(InputFileNameUtil));

        public static string GenerateInputFileNameWithNumber(string fileName, int number, bool log = true)
        {
            if (string.IsNullOrEmpty(fileName) || number <= 0)
            {
                return fileName;
            }
            var name = Path.GetFileNameWithoutExtension(fileName) + number.ToString(CultureInfo.InvariantCulture) + Path.GetExtension(fileName);
            var folder = Path.GetDirectoryName(fileName);
            var result = string.IsNullOrEmpty(folder) ? name : Path.Combine(folder, name);
            if (log && Log.IsDebugEnabled) Log.Debug($"Input file {number}: {result}");
            return result;
        }
    }
}
