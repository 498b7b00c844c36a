using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The project's splice.inp, a Splice command file in the form of the Sestra input: one
    /// command per line, the command name in the first 8 columns and its values after it
    /// ("MODEL   prefix" names the structure file prefix, "LVEC    n" the number of load vectors),
    /// "%" starts a comment line and END ends the input.
    /// </summary>
    public static class SpliceInputFile
    {
        private const string ModelCommand = "MODEL";
        private const string LoadVectorsCommand = "LVEC";
        private const string EndCommand = "END";

        /// <summary>
        /// The structure file prefix of the MODEL command, or null when the file has none.
        /// </summary>
        public static string FindPrefixFromSpliceInputFile(string spliceInputFilePath)
        {
            return ValuesOf(File.ReadAllLines(spliceInputFilePath), ModelCommand)?.FirstOrDefault();
        }

        public static void ReplacePrefixInSpliceInputFile(string spliceInputFilePath, string prefix)
        {
            SetCommand(spliceInputFilePath, ModelCommand, prefix);
        }

        /// <summary>
        /// The number of the LVEC command; 0 when the file has none.
        /// </summary>
        public static int GetNumberOfLoadVectors(string spliceInputFilePath)
        {
            string value = ValuesOf(File.ReadAllLines(spliceInputFilePath), LoadVectorsCommand)?.FirstOrDefault();
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : 0;
        }

        public static void UpdateNumberOfLoadVectorsSpliceInp(string spliceInputFilePath, int numberOfLoadVectors)
        {
            SetCommand(spliceInputFilePath, LoadVectorsCommand, numberOfLoadVectors.ToString(CultureInfo.InvariantCulture));
        }

        private static string[] ValuesOf(IEnumerable<string> lines, string command)
        {
            string line = lines.FirstOrDefault(l => IsCommand(l, command));
            return line?.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
        }

        private static bool IsCommand(string line, string command)
        {
            string first = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
            return string.Equals(first, command, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces the line of the command; a missing command is added before END (at the end
        /// when there is no END).
        /// </summary>
        private static void SetCommand(string spliceInputFilePath, string command, string value)
        {
            List<string> lines = File.ReadAllLines(spliceInputFilePath).ToList();
            string newLine = $"{command,-8}{value}";
            int index = lines.FindIndex(l => IsCommand(l, command));
            if (index >= 0)
            {
                lines[index] = newLine;
            }
            else
            {
                int end = lines.FindIndex(l => IsCommand(l, EndCommand));
                lines.Insert(end >= 0 ? end : lines.Count, newLine);
            }

            File.WriteAllLines(spliceInputFilePath, lines);
        }
    }
}
