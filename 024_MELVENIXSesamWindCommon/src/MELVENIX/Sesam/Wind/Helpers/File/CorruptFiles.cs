using System;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Tells result files that a program did not finish writing: a file whose end is still filled
    /// with null characters, or a SIF file that does not end with its IEND card.
    /// </summary>
    public static class CorruptFiles
    {
        private const string EndIdent = "IEND";

        /// <summary>
        /// True when the last bytesToCheck bytes of the file (all of a shorter file) are null
        /// characters. An empty file is not corrupt.
        /// </summary>
        public static bool FileEndsWithNullCharacters(string path, int bytesToCheck)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int count = (int)System.Math.Min(stream.Length, System.Math.Max(bytesToCheck, 0));
                if (count == 0)
                {
                    return false;
                }

                var buffer = new byte[count];
                stream.Seek(-count, SeekOrigin.End);
                int read = 0;
                while (read < count)
                {
                    int n = stream.Read(buffer, read, count - read);
                    if (n == 0) break;
                    read += n;
                }

                return buffer.Take(read).All(b => b == 0);
            }
        }

        /// <summary>
        /// True when neither of the last two lines of the file (blank lines left out) is the IEND card.
        /// </summary>
        public static bool FileDoesNotHaveIdentInLastTwoLines(string path)
        {
            var lastLines = System.IO.File.ReadLines(path)
                .Where(line => !string.IsNullOrWhiteSpace(line))
                .TakeLast(2);
            return !lastLines.Any(line => line.TrimStart().StartsWith(EndIdent, StringComparison.OrdinalIgnoreCase));
        }
    }
}
