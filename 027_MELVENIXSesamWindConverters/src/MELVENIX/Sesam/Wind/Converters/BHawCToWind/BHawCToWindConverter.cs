using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace MELVENIX.Sesam.Wind.Converters.BHawCToWind
{
    /// <summary>
    /// Converts BHawC result files (.dat with the channel list in a .sel file beside it) and
    /// VTS/Flex5 time series (.tff with the channel list in its header) into interface load files.
    /// Data files hold one time step per line, the time in channel 1 and the other channels
    /// after it; channels are numbered from 1. The methods report failure through their message,
    /// which then starts with "Could not".
    /// </summary>
    public class BHawCToWindConverter
    {
        private const string E1N1 = "e1-n1";

        private static readonly string[] Components = { "Fx", "Fy", "Fz", "Mx", "My", "Mz" };

        private static readonly char[] Separators = { ' ', '\t', ',', ';' };

        // A channel line of a .sel file: number, then the name, unit and description.
        private static readonly Regex SelChannel = new Regex(@"^\s*(\d+)\s+(.+)$");

        // A channel line in the header of a .tff file: "Channel 2: Fx [kN]" or "CH 2 Fx".
        private static readonly Regex TffChannel = new Regex(@"^\s*(?:channel|ch)\s*(\d+)\s*[:=]?\s*(.+)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Name of the interface file of a data file: "run1.dat" gives "run1.interface".
        /// </summary>
        public string GenerateWindFileName(string fileToConvert)
        {
            return Path.GetFileNameWithoutExtension(fileToConvert) + ".interface";
        }

        /// <summary>
        /// Channels of Fx, Fy, Fz, Mx, My, Mz in a .sel file: the first channel whose line has the
        /// component as a word; with <paramref name="useE1N1"/> only lines holding "e1-n1" count.
        /// 0 for a component not found; null when the file does not exist.
        /// </summary>
        public Tuple<int, int, int, int, int, int> GetChannels(string selFile, bool useE1N1)
        {
            return FindChannels(selFile, SelChannel, useE1N1);
        }

        /// <summary>
        /// As GetChannels, from the channel lines in the header of a .tff file.
        /// </summary>
        public Tuple<int, int, int, int, int, int> GetChannelsForVts(string tffFile)
        {
            return FindChannels(tffFile, TffChannel, false);
        }

        public string Convert(string datFile, string outputFile, bool useE1N1)
        {
            Tuple<int, int, int, int, int, int> channels = GetChannels(Path.ChangeExtension(datFile, ".sel"), useE1N1);
            if (!AllFound(channels))
            {
                return $"Could not find the Fx, Fy, Fz, Mx, My and Mz channels of {datFile} in its .sel file";
            }

            return Convert(datFile, outputFile, channels);
        }

        public string Convert(string datFile, string outputFile, Tuple<int, int, int, int, int, int> channels)
        {
            return ConvertData(datFile, outputFile, channels, "BHawC");
        }

        public string ConvertToVts(string tffFile, string outputFile)
        {
            Tuple<int, int, int, int, int, int> channels = GetChannelsForVts(tffFile);
            if (!AllFound(channels))
            {
                return $"Could not find the Fx, Fy, Fz, Mx, My and Mz channels in the header of {tffFile}";
            }

            return ConvertToVts(tffFile, outputFile, channels);
        }

        public string ConvertToVts(string tffFile, string outputFile, Tuple<int, int, int, int, int, int> channels)
        {
            return ConvertData(tffFile, outputFile, channels, "VTS/Flex5");
        }

        private static bool AllFound(Tuple<int, int, int, int, int, int> channels)
        {
            return channels != null && new[] { channels.Item1, channels.Item2, channels.Item3, channels.Item4, channels.Item5, channels.Item6 }.All(c => c > 0);
        }

        private static Tuple<int, int, int, int, int, int> FindChannels(string file, Regex channelLine, bool useE1N1)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return null;
            }

            var found = new int[Components.Length];
            foreach (string line in File.ReadLines(file))
            {
                Match match = channelLine.Match(line);
                if (!match.Success || (useE1N1 && line.IndexOf(E1N1, StringComparison.OrdinalIgnoreCase) < 0))
                {
                    continue;
                }

                string[] words = match.Groups[2].Value.Split(new[] { ' ', '\t', ',', ';', '(', ')', '[', ']', ':' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Components.Length; i++)
                {
                    if (found[i] == 0 && words.Any(w => string.Equals(w, Components[i], StringComparison.OrdinalIgnoreCase)))
                    {
                        found[i] = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                    }
                }
            }

            return Tuple.Create(found[0], found[1], found[2], found[3], found[4], found[5]);
        }

        private string ConvertData(string dataFile, string outputFile, Tuple<int, int, int, int, int, int> channels, string source)
        {
            try
            {
                int[] columns = { 1, channels.Item1, channels.Item2, channels.Item3, channels.Item4, channels.Item5, channels.Item6 };
                var rows = new List<double[]>();
                foreach (string line in File.ReadLines(dataFile))
                {
                    string[] tokens = line.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
                    // Header lines of a .tff file and blank lines are not data.
                    if (tokens.Length == 0 || !double.TryParse(tokens[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    {
                        continue;
                    }

                    if (columns.Max() > tokens.Length)
                    {
                        return $"Could not convert {dataFile}: a line has {tokens.Length} channels, channel {columns.Max()} is needed";
                    }

                    rows.Add(columns.Select(c => double.Parse(tokens[c - 1], NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray());
                }

                if (rows.Count == 0)
                {
                    return $"Could not convert {dataFile}: it holds no time steps";
                }

                InterfaceFile.Write(outputFile, new[] { $"Converted from {source} file {Path.GetFileName(dataFile)}, channels {string.Join(", ", columns.Skip(1))}" }, rows);
                return $"Converted {Path.GetFileName(dataFile)} to {Path.GetFileName(outputFile)} ({rows.Count} time steps)";
            }
            catch (Exception e) when (e is IOException || e is FormatException || e is UnauthorizedAccessException)
            {
                return $"Could not convert {dataFile}: {e.Message}";
            }
        }
    }
}
