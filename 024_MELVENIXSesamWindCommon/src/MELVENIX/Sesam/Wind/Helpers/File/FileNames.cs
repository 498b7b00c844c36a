using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Extensions;

namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// The names of the Sesam files of a load case. A Sesam file name is
    /// prefix + symbol + number + "." + extension: the structure "jacket_T1.FEM" has the prefix
    /// "jacket_" and superelement number 1; Wajac writes the wave loads "jacket_withWave_L1.FEM"
    /// and the S-file "jacket_withWave_S1.FEM"; the wind merge writes "jacket_withWave_new_L1.FEM";
    /// Sestra writes the results "jacket_withWave_R1.SIN".
    /// </summary>
    public static class FileNames
    {
        private const string StructureSymbol = "T";

        private const string WaveLoadsSymbol = "L";

        private const string TimingsSymbol = "S";

        private const string ResultsSymbol = "R";

        private const string FemExtension = ".FEM";

        private const string WajacSuffix = "withWave_";

        private const string MergeSuffix = "withWave_new_";

        /// <summary>
        /// prefix + symbol + number + extension, e.g. ("jacket_", WindSimulation, 1) gives
        /// "jacket_L1.FEM". NoExtention leaves out the dot as well.
        /// </summary>
        public static string GetSesamFileName(string prefix, FileSymbol symbol, int number, FileExtension extension = FileExtension.FEM)
        {
            var fileExtension = extension.GetDescription();
            return $"{prefix}{symbol.GetDescription()}{number.ToString(CultureInfo.InvariantCulture)}" +
                   (string.IsNullOrEmpty(fileExtension) ? string.Empty : "." + fileExtension);
        }

        public static string GetSesamFileName(FilePrefix prefix, FileSymbol symbol, int number, FileExtension extension = FileExtension.FEM)
        {
            return GetSesamFileName(prefix.GetDescription(), symbol, number, extension);
        }

        /// <summary>
        /// The file name of GetSesamFileName in the directory.
        /// </summary>
        public static string GetSesamFilePath(string directory, string prefix, FileSymbol symbol, int number = 1, FileExtension extension = FileExtension.FEM)
        {
            return Path.Combine(directory ?? string.Empty, GetSesamFileName(prefix, symbol, number, extension));
        }

        public static string GetSesamFilePath(string directory, FilePrefix prefix, FileSymbol symbol, int number = 1, FileExtension extension = FileExtension.FEM)
        {
            return GetSesamFilePath(directory, prefix.GetDescription(), symbol, number, extension);
        }

        /// <summary>
        /// Splits a Sesam file name into its prefix and number: ("jacket_withWave_S1.FEM", SFile,
        /// ".FEM") gives ("jacket_withWave_", 1). A name that does not end with symbol, number and
        /// extension gives (string.Empty, -1).
        /// </summary>
        public static (string prefix, int number) GetSesamFilePrefixAndNumber(string fileName, FileSymbol symbol, string extension)
        {
            return GetPrefixAndNumber(fileName, symbol.GetDescription(), extension);
        }

        /// <summary>
        /// The prefix and superelement number of a structure file: "jacket_T1.FEM" (also with a
        /// folder) gives ("jacket_", 1); a name without "T&lt;number&gt;.FEM" gives
        /// (string.Empty, -1).
        /// </summary>
        public static (string prefix, int number) GetStructureFilePrefixAndNumber(string structureFile)
        {
            return GetPrefixAndNumber(structureFile, StructureSymbol, FemExtension);
        }

        public static string GetStructureFilePrefix(string structureFile)
        {
            return GetStructureFilePrefixAndNumber(structureFile).prefix;
        }

        /// <summary>
        /// The superelement number of a structure file, -1 when the name has none (see
        /// DomainValidation.IsValidSuperelementNumber).
        /// </summary>
        public static int GetSuperelementNumberFromStructureFileName(string structureFile)
        {
            return GetStructureFilePrefixAndNumber(structureFile).number;
        }

        /// <summary>
        /// The prefix of the loads file that Sestra reads: "jacket_withWave_L1.FEM" gives
        /// "jacket_withWave_". Sestra writes its results under this prefix.
        /// </summary>
        public static string GetSestraFilePrefix(string sestraInputFile)
        {
            return GetPrefixAndNumber(sestraInputFile, WaveLoadsSymbol, FemExtension).prefix;
        }

        /// <summary>
        /// The prefix of the Sestra results that Framework reads: "jacket_withWave_R1.SIN" gives
        /// "jacket_withWave_"; string.Empty when the name is not a results file.
        /// </summary>
        public static string GetFrameworkFilePrefix(string resultInputFile)
        {
            return GetPrefixAndNumber(resultInputFile, ResultsSymbol, ".SIN").prefix;
        }

        /// <summary>
        /// The path of the Sestra results file of the structure prefix in the directory
        /// ("jacket_R1.SIN", "jacket_withWave_new_R1.SIN" or "jacket_withWave_R1.SIN", in this
        /// order), string.Empty when there is none.
        /// </summary>
        public static string GetSestraFileNameIfFileExist(string directory, string structurePrefix)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory)) return string.Empty;
            foreach (var suffix in new[] { string.Empty, MergeSuffix, WajacSuffix })
            {
                var found = Directory.GetFiles(directory, $"{structurePrefix}{suffix}{ResultsSymbol}*.SIN")
                    .Select(Path.GetFileName)
                    .Where(name => GetPrefixAndNumber(name, ResultsSymbol, ".SIN").prefix == structurePrefix + suffix)
                    .OrderBy(name => name, System.StringComparer.Ordinal)
                    .FirstOrDefault();
                if (found != null) return Path.Combine(directory, found);
            }
            return string.Empty;
        }

        /// <summary>
        /// The wave loads (L) file Wajac writes for the structure: "jacket_withWave_L1.FEM", or
        /// "jacket_withWave_BL1.FEM" for the permanent (buoyancy) wave loads.
        /// </summary>
        public static string GetWajacOutputL(string structureFileName, int number, bool isPermanentLoad = false)
        {
            return GetSesamFileName(GetStructureFilePrefix(structureFileName) + WajacSuffix,
                isPermanentLoad ? FileSymbol.WajacLFromWithPermanentWaveLoad : FileSymbol.WajacLFrom, number);
        }

        /// <summary>
        /// The S-file Wajac writes for the structure: "jacket_withWave_S1.FEM" ("..._BS1.FEM").
        /// </summary>
        public static string GetWajacOutputS(string structureFileName, int number, bool isPermanentLoad = false)
        {
            return GetSesamFileName(GetStructureFilePrefix(structureFileName) + WajacSuffix,
                isPermanentLoad ? FileSymbol.WajacSFromWithPermanentWaveLoad : FileSymbol.WajacSFrom, number);
        }

        /// <summary>
        /// The loads file the wind merge writes, wave and wind loads together:
        /// "jacket_withWave_new_L1.FEM".
        /// </summary>
        public static string GetMergeOutputL(string structureFileName, int number)
        {
            return GetSesamFileName(GetStructureFilePrefix(structureFileName) + MergeSuffix, FileSymbol.WindSimulation, number);
        }

        /// <summary>
        /// The S-file the wind merge writes: "jacket_withWave_new_S1.FEM".
        /// </summary>
        public static string GetMergeOutputS(string structureFileName, int number)
        {
            return GetSesamFileName(GetStructureFilePrefix(structureFileName) + MergeSuffix, FileSymbol.WaveSimulation, number);
        }

        /// <summary>
        /// The results interface file Sesam Core writes for the structure: "jacket_T1.FEM" gives
        /// "jacket_R1.SIU".
        /// </summary>
        public static string GetResultsInterfaceFile(string structureFile)
        {
            var (prefix, number) = GetStructureFilePrefixAndNumber(Path.GetFileName(structureFile ?? string.Empty));
            return $"{prefix}{ResultsSymbol}{(number < 0 ? 1 : number).ToString(CultureInfo.InvariantCulture)}.SIU";
        }

        /// <summary>
        /// The names the loads file of the structure may have, in the order they are looked for:
        /// the wind merge output, the Wajac output of the multiple loads files, the Wajac output
        /// ("withWave_") and the plain "jacket_L1.FEM" (e.g. Morison loads).
        /// </summary>
        public static List<string> ListOfPossibleWaveLoadsFiles(string structureFilePath, int number)
        {
            var structureFileName = Path.GetFileName(structureFilePath ?? string.Empty);
            return new List<string>
            {
                GetMergeOutputL(structureFileName, number),
                GetSesamFileName(FilePrefix.StructureFileNameWithWaveLoad, FileSymbol.WajacLFrom, number),
                GetWajacOutputL(structureFileName, number),
                GetSesamFileName(GetStructureFilePrefix(structureFileName), FileSymbol.WindSimulation, number)
            };
        }

        /// <summary>
        /// The names the S-file (time definitions) of the structure may have, in the same order
        /// as ListOfPossibleWaveLoadsFiles.
        /// </summary>
        public static List<string> ListOfPossibleWaveTimingsFiles(string structureFilePath, int number)
        {
            var structureFileName = Path.GetFileName(structureFilePath ?? string.Empty);
            return new List<string>
            {
                GetMergeOutputS(structureFileName, number),
                GetSesamFileName(FilePrefix.StructureFileNameWithWaveLoad, FileSymbol.WajacSFrom, number),
                GetWajacOutputS(structureFileName, number),
                GetSesamFileName(GetStructureFilePrefix(structureFileName), FileSymbol.WaveSimulation, number)
            };
        }

        /// <summary>
        /// The name of the first loads file of ListOfPossibleWaveLoadsFiles that exists in the
        /// directory, string.Empty when there is none. The wind merge output (wave, wind and
        /// seismic loads), which the merger writes for Sestra, comes first for every structure
        /// type: isWindTurbine does not change the search.
        /// </summary>
        public static string FindWaveLoadsFile(string structureFilePath, int number, string directory, bool isWindTurbine = true)
        {
            if (string.IsNullOrEmpty(directory)) return string.Empty;
            var candidates = ListOfPossibleWaveLoadsFiles(structureFilePath, number);
            return candidates.FirstOrDefault(name => System.IO.File.Exists(Path.Combine(directory, name))) ?? string.Empty;
        }

        private static (string prefix, int number) GetPrefixAndNumber(string fileName, string symbol, string extension)
        {
            var name = Path.GetFileName(fileName ?? string.Empty);
            extension = string.IsNullOrEmpty(extension) || extension.StartsWith('.') ? extension ?? string.Empty : "." + extension;
            var match = Regex.Match(name, "^(?<prefix>.*)" + Regex.Escape(symbol) + "(?<number>[0-9]+)" + Regex.Escape(extension) + "$",
                RegexOptions.IgnoreCase);
            if (!match.Success || !int.TryParse(match.Groups["number"].Value, NumberStyles.None, CultureInfo.InvariantCulture, out int number))
            {
                return (string.Empty, -1);
            }
            return (match.Groups["prefix"].Value, number);
        }
    }
}
