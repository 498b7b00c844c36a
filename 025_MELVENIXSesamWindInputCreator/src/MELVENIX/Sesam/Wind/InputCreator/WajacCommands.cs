using System;
using System.Linq;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The commands of a WAJAC.INP: the name first, then fields separated by blanks; lines starting
    /// with % are comments. A field the tool fills in per load case is a 10 character #...NAME# field.
    /// </summary>
    internal static class WajacCommands
    {
        /// <summary>The fields after the command name on its first line; null when there is no such command or file.</summary>
        internal static string[] Fields(string wajacInputFile, string command)
        {
            if (string.IsNullOrEmpty(wajacInputFile) || !System.IO.File.Exists(wajacInputFile))
            {
                return null;
            }

            return Fields(System.IO.File.ReadAllLines(wajacInputFile), command);
        }

        internal static string[] Fields(string[] lines, string command)
        {
            foreach (string line in lines)
            {
                string[] tokens = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length > 0 && !tokens[0].StartsWith("%", StringComparison.Ordinal) &&
                    string.Equals(tokens[0], command, StringComparison.OrdinalIgnoreCase))
                {
                    return tokens.Skip(1).ToArray();
                }
            }

            return null;
        }

        internal static string Field(string[] fields, int index)
        {
            return fields != null && index < fields.Length ? fields[index] : string.Empty;
        }

        internal static int IntField(string[] fields, int index)
        {
            return int.TryParse(Field(fields, index), out int value) ? value : 0;
        }

        internal static bool IsPlaceholder(string field)
        {
            return field.Length == 10 && field.StartsWith("#", StringComparison.Ordinal) && field.EndsWith("#", StringComparison.Ordinal);
        }
    }
}
