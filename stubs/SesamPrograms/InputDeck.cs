// Part of the Sesam programs stand-in (see Program.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SesamPrograms
{
    /// <summary>
    /// An input file read as command lines: a keyword at the start of a line followed by values.
    /// Comment lines (starting with '%', '!' or "--") are skipped.
    /// </summary>
    public class InputDeck
    {
        private readonly List<string[]> lines;

        public InputDeck(string text)
        {
            lines = text.Replace("\r\n", "\n").Split('\n')
                .Select(l => l.Trim())
                .Where(l => l.Length > 0 && !l.StartsWith("%") && !l.StartsWith("!") && !l.StartsWith("--"))
                .Select(l => l.Split(new[] { ' ', '\t', ',', '=' }, StringSplitOptions.RemoveEmptyEntries))
                .ToList();
        }

        /// <summary>
        /// The numbers on the first line that starts with one of the keywords (case ignored), or
        /// an empty list.
        /// </summary>
        public List<double> Numbers(params string[] keywords)
        {
            var line = lines.FirstOrDefault(l => keywords.Any(k => string.Equals(l[0], k, StringComparison.OrdinalIgnoreCase)));
            return line == null ? new List<double>() : line.Skip(1).Select(ParseOrNaN).Where(v => !double.IsNaN(v)).ToList();
        }

        public double Number(double fallback, params string[] keywords)
        {
            var numbers = Numbers(keywords);
            return numbers.Count > 0 ? numbers[0] : fallback;
        }

        public bool Has(string keyword)
        {
            return lines.Any(l => string.Equals(l[0], keyword, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The words after the keyword on the first line that starts with it, from the given
        /// position on (1 = the first word after the keyword); empty when there is no such line.
        /// </summary>
        public List<string> WordsAfter(string keyword, int from = 1)
        {
            var line = lines.FirstOrDefault(l => string.Equals(l[0], keyword, StringComparison.OrdinalIgnoreCase));
            return line == null ? new List<string>() : line.Skip(from).ToList();
        }

        /// <summary>
        /// The words of every line that starts with the keyword, the keyword included.
        /// </summary>
        public IEnumerable<string[]> Lines(string keyword)
        {
            return lines.Where(l => string.Equals(l[0], keyword, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Every word of the file, e.g. to find the file names it names.
        /// </summary>
        public IEnumerable<string> Words => lines.SelectMany(l => l).Select(w => w.Trim('\'', '"'));

        private static double ParseOrNaN(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : double.NaN;
        }
    }
}
