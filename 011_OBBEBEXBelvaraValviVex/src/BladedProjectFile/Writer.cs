/*
 * Writes a list of lines to a text file, replacing any existing content.
 */
using System.Collections.Generic;
using System.IO;

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    public static class Writer
    {
        /// <summary>
        /// Creates or overwrites the file. An empty list leaves an empty file. Disposing the writer
        /// flushes it.
        /// </summary>
        public static void ToFile(string file, List<string> linesToWrite)
        {
            // Write the string to a file.
            using (var sw = new StreamWriter(file, false))
            {
                foreach (string line in linesToWrite)
                {
                    sw.WriteLine(line);
                }
            }
        }
    }
}
