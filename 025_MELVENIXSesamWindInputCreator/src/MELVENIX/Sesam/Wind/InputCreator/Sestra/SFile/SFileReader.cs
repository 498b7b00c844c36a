using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// Reads an S-file (the load history specification beside an L-file): one command a line, the
    /// command name first and its values after it separated by blanks; lines starting with % are comments.
    /// </summary>
    public static class SFileReader
    {
        /// <summary>
        /// What follows the command name on its first line, trimmed; null when the file or the command is missing.
        /// </summary>
        public static string ReadCommandContent(string sFilePath, string command)
        {
            if (string.IsNullOrEmpty(sFilePath) || !System.IO.File.Exists(sFilePath))
            {
                return null;
            }

            string line = System.IO.File.ReadAllLines(sFilePath).FirstOrDefault(l => IsCommand(l, command));
            return line?.Trim().Substring(command.Length).Trim();
        }

        internal static bool IsCommand(string line, string command)
        {
            string trimmed = line.TrimStart();
            if (trimmed.StartsWith("%", StringComparison.Ordinal))
            {
                return false;
            }

            string first = trimmed.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
            return string.Equals(first, command, StringComparison.OrdinalIgnoreCase);
        }

        internal static double[] ReadNumbers(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return Array.Empty<double>();
            }

            var numbers = new List<double>();
            foreach (string value in content.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                numbers.Add(double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture));
            }

            return numbers.ToArray();
        }
    }
}
