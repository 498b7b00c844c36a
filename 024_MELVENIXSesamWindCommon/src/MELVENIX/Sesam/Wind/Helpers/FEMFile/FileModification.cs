using System.Collections.Generic;
using System.Linq;

namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    /// <summary>
    /// Opens a FEM file for more cards at its end and closes it again: the IEND card ends the file.
    /// </summary>
    public static class FileModification
    {
        private const string Iend = "IEND";

        /// <summary>
        /// Cuts the file before its last IEND card, leaving it ending with a line break; a file
        /// without IEND is left as it is.
        /// </summary>
        public static void RemoveLastIendFromFemFile(string femFile)
        {
            List<string> lines = System.IO.File.ReadAllLines(femFile).ToList();
            int last = lines.FindLastIndex(l => l.StartsWith(Iend));
            if (last < 0)
            {
                return;
            }

            System.IO.File.WriteAllLines(femFile, lines.Take(last));
        }

        /// <summary>
        /// Appends the IEND card as a SIF writer writes it, without line break after it.
        /// </summary>
        public static void AppendIendCardToEndOfFile(string femFile)
        {
            string zero = " " + ConvertDoubleToString.ToFitInSinFormat(0.0);
            System.IO.File.AppendAllText(femFile, Iend.PadRight(8) + zero + zero + zero + zero);
        }
    }
}
