using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Validation
{
    /// <summary>
    /// An error found while reading a wind, interface or seismic data file: the file, the line
    /// (0 when the error is not on one line) and what is wrong.
    /// </summary>
    public class LoadsValidationError
    {
        public LoadsValidationError(string file, int lineNumber, string message)
        {
            File = file;
            LineNumber = lineNumber;
            Message = message;
        }

        public string File { get; }

        public int LineNumber { get; }

        public string Message { get; }

        /// <summary>
        /// "site.interface, line 12: ..." or "site.interface: ..." when there is no line.
        /// </summary>
        public override string ToString()
        {
            string fileName = Path.GetFileName(File ?? string.Empty);
            return LineNumber > 0 ? $"{fileName}, line {LineNumber}: {Message}" : $"{fileName}: {Message}";
        }

        /// <summary>
        /// One line per error, in the order found.
        /// </summary>
        public static string CreateErrorMessage(IEnumerable<LoadsValidationError> errors)
        {
            return string.Join(Environment.NewLine, errors.Select(e => e.ToString()));
        }
    }
}
