/*
 * Fills a Wasim input template with values and writes the result to the working folder under the
 * template's own name. Each Create method maps #NAME# markers to strings and hands the map to
 * Write. Write uses the project folder's copy of the file when there is one, and otherwise the
 * default from TemplateFiles. Numbers are written in round-trip invariant form and flags as 1 or
 * 0. The static helpers copy a default template, check a FEM file for Wasim_stru and list any
 * missing step inputs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// Writes the Wasim input files of a load case (Wasim_setup.inp, Wasim_solve.inp,
    /// Wasim_snapshots.inp, Wasim_stru.inp) from the file of that name in the project folder, or the
    /// default template, by filling in its #NAME# fields; one "keyword value" a line.
    /// </summary>
    public class WasimInputFile
    {
        /// <summary>
        /// Matches only letters and digits between two '#' signs, so a marker such as "#SSG_FILE#"
        /// is never matched and stays verbatim in the output.
        /// </summary>
        private static readonly Regex Field = new Regex("#[A-Za-z0-9]+#");

        /// <summary>
        /// Folder where a user's own copy of the template is looked up; when it is null, Write
        /// looks for the bare file name relative to the current directory.
        /// </summary>
        private readonly string projectDirectory;
        /// <summary>
        /// Output folder; Write creates it if needed.
        /// </summary>
        private readonly string workingDirectory;
        /// <summary>
        /// Serves as both the template name and the output file name.
        /// </summary>
        private readonly string fileName;

        public WasimInputFile(string projectDirectory, string workingDirectory, string fileName)
        {
            this.projectDirectory = projectDirectory;
            this.workingDirectory = workingDirectory;
            this.fileName = fileName;
        }

        public void CreateSetupInputFile(string ssgFile, string outputPrefix, double gravity, double depth)
        {
            // Only markers named here are replaced; any other marker in the template, even a valid
            // one, is written out unchanged.
            Write(new Dictionary<string, string>
            {
                ["#SSGFILE#"] = ssgFile, ["#PREFIX#"] = outputPrefix, ["#GRAVITY#"] = Number(gravity), ["#DEPTH#"] = Number(depth)
            });
        }

        public void CreateSnapshotsInputFile(string solveInputFile, string snapshotPrefix, double startTime, double endTime, double timeStep, int numberOfSnapshots)
        {
            // The snapshot count is written as an invariant integer, so it never carries group
            // separators.
            Write(new Dictionary<string, string>
            {
                ["#SOLVEINPUT#"] = solveInputFile, ["#PREFIX#"] = snapshotPrefix, ["#START#"] = Number(startTime),
                ["#END#"] = Number(endTime), ["#STEP#"] = Number(timeStep), ["#COUNT#"] = numberOfSnapshots.ToString(CultureInfo.InvariantCulture)
            });
        }

        public void CreateSolveInputFile(string ssgFile, string outputPrefix, string restart, string massInputFile, double timeStep, double endTime,
                                         string forceFile, string loadTransferPrefix, string motionFile, string parameterFile, string resultPrefix,
                                         double gravity, double depth, string structurePrefix, string structureNumber, double startTime,
                                         CoupledAnalysisType coupledAnalysisType, string massFile, string massHydroFile, string loadFile, string motFile,
                                         string maxMinFile, string ampResultFile, string syntResultFile,
                                         bool responseReconstructionWithMorisonLoads, bool usePrecomputedUnitResponseFiles,
                                         bool explicitLoadingConditions, string explicitLoadingConditionsText, string unitResponseSsgFile,
                                         bool precomputedFilesInitialized)
        {
            // Optional file names that are null become empty text, so their markers vanish.
            // #COUPLED# gets the enum member name, and the four flags become 1 or 0.
            Write(new Dictionary<string, string>
            {
                ["#SSGFILE#"] = ssgFile, ["#PREFIX#"] = outputPrefix, ["#RESTART#"] = restart, ["#MASSINPUT#"] = massInputFile ?? string.Empty,
                ["#STEP#"] = Number(timeStep), ["#END#"] = Number(endTime), ["#START#"] = Number(startTime),
                ["#FORCEFILE#"] = forceFile, ["#LOADTRANSFER#"] = loadTransferPrefix, ["#MOTIONFILE#"] = motionFile,
                ["#PARAMETERFILE#"] = parameterFile, ["#RESULTPREFIX#"] = resultPrefix,
                ["#GRAVITY#"] = Number(gravity), ["#DEPTH#"] = Number(depth),
                ["#STRUCTUREPREFIX#"] = structurePrefix, ["#STRUCTURENUMBER#"] = structureNumber,
                ["#COUPLED#"] = coupledAnalysisType.ToString(),
                ["#MASSFILE#"] = massFile ?? string.Empty, ["#MASSHYDROFILE#"] = massHydroFile ?? string.Empty,
                ["#LOADFILE#"] = loadFile ?? string.Empty, ["#MOTFILE#"] = motFile ?? string.Empty,
                ["#MAXMINFILE#"] = maxMinFile ?? string.Empty, ["#AMPFILE#"] = ampResultFile ?? string.Empty,
                ["#SYNTFILE#"] = syntResultFile ?? string.Empty,
                ["#MORISON#"] = Flag(responseReconstructionWithMorisonLoads), ["#PRECOMPUTED#"] = Flag(usePrecomputedUnitResponseFiles),
                ["#EXPLICIT#"] = Flag(explicitLoadingConditions), ["#EXPLICITDATA#"] = explicitLoadingConditionsText ?? string.Empty,
                ["#UNITRESPONSESSG#"] = unitResponseSsgFile ?? string.Empty, ["#PRECOMPUTEDINITIALIZED#"] = Flag(precomputedFilesInitialized)
            });
        }

        public void CreateStruInputFile(string snapshotPrefix, string structurePrefix, string structureNumber, string morisonStructureNumber,
                                        double startTime, double simulationLength, double timeStep, int numberOfSteps)
        {
            // #END# receives simulationLength, not an end time computed from startTime.
            Write(new Dictionary<string, string>
            {
                ["#PREFIX#"] = snapshotPrefix, ["#STRUCTUREPREFIX#"] = structurePrefix, ["#STRUCTURENUMBER#"] = structureNumber,
                ["#MORISONNUMBER#"] = morisonStructureNumber, ["#START#"] = Number(startTime), ["#END#"] = Number(simulationLength),
                ["#STEP#"] = Number(timeStep), ["#COUNT#"] = numberOfSteps.ToString(CultureInfo.InvariantCulture)
            });
        }

        /// <summary>
        /// Writes the default template of the file name into the folder.
        /// </summary>
        public static void CopyTemplateWasimInpToFolder(string folder, string wasimInputFileName)
        {
            // When TemplateFiles.CopyTo returns false, this throws a FileNotFoundException that
            // names the file.
            if (!TemplateFiles.CopyTo(wasimInputFileName, folder, wasimInputFileName))
            {
                throw new FileNotFoundException($"No default Wasim input file {wasimInputFileName}.");
            }
        }

        /// <summary>
        /// Wasim_stru cannot take a structure that both names a body (TDSETNAM with BODY, the PRNG name)
        /// and has sub-structure geometry or point loads (SSUBS, BNLOAD cards).
        /// </summary>
        public static (bool containsBodyPrngName, bool containsSsubsGeoOrPointLoads, string failureMessage) CheckFemFileForWasimStru(string femFilePath)
        {
            // A missing file does not throw: both flags come back false with a message, so callers
            // must check the message and not just the flags.
            if (!System.IO.File.Exists(femFilePath))
            {
                return (false, false, $"{femFilePath} does not exist.");
            }

            string[] lines = System.IO.File.ReadAllLines(femFilePath);
            // Case-sensitive match at the very start of the line, with no leading spaces allowed,
            // while "BODY" may appear anywhere in the line in any case.
            bool body = lines.Any(l => l.StartsWith("TDSETNAM", StringComparison.Ordinal) && l.Contains("BODY", StringComparison.OrdinalIgnoreCase));
            // Only lines starting exactly with SSUBS or BNLOAD count.
            bool ssubsOrLoads = lines.Any(l => l.StartsWith("SSUBS", StringComparison.Ordinal) || l.StartsWith("BNLOAD", StringComparison.Ordinal));
            // The message is set only when both conditions hold; either one alone gives an empty
            // message, which callers treat as usable.
            string message = body && ssubsOrLoads
                ? $"{Path.GetFileName(femFilePath)} names a Wasim body and has sub-structure geometry or point loads; Wasim_stru cannot use it."
                : string.Empty;
            return (body, ssubsOrLoads, message);
        }

        /// <summary>
        /// The input files of each Wasim step that runs, and the other required files, must be in the
        /// project folder; the missing ones are listed with the step that needs them.
        /// </summary>
        public static bool CheckFiles(string projectFolderPath, bool setup, bool solve, bool snapshots, bool stru, List<string> requiredInputFiles,
                                      out List<string> missingWasimInputsForProcessName, bool allSteps = false)
        {
            // The list is always new, so callers never see a stale one even when every file is
            // present.
            missingWasimInputsForProcessName = new List<string>();
            var needed = new List<(string file, string process)>();
            // Entries 0, 1 and 2 of RequirementDataCommonInputFiles are taken as the setup, solve
            // and snapshots files; allSteps adds all of them whatever the flags.
            if (setup || allSteps) needed.Add((FloatingWasim.RequirementDataCommonInputFiles[0], "Wasim setup"));
            if (solve || allSteps) needed.Add((FloatingWasim.RequirementDataCommonInputFiles[1], "Wasim solve"));
            if (snapshots || allSteps) needed.Add((FloatingWasim.RequirementDataCommonInputFiles[2], "Wasim snapshots"));
            if (stru || allSteps) needed.AddRange(FloatingWasim.RequirementDataWasimStruInputFiles.Select(f => (f, "Wasim stru")));
            // A null list counts as empty; the extra files are labelled as needed by "Wasim".
            needed.AddRange((requiredInputFiles ?? new List<string>()).Select(f => (f, "Wasim")));

            foreach ((string file, string process) in needed)
            {
                // Blank names are skipped, and each name is resolved against the project folder; a
                // name listed twice is reported twice.
                if (!string.IsNullOrWhiteSpace(file) && !System.IO.File.Exists(Path.Combine(projectFolderPath, file)))
                {
                    // An entry reads, for example, "Wasim_solve.inp (Wasim solve)".
                    missingWasimInputsForProcessName.Add($"{file} ({process})");
                }
            }

            return missingWasimInputsForProcessName.Count == 0;
        }

        private void Write(Dictionary<string, string> values)
        {
            // The project folder's file takes priority over the default template.
            string template = Path.Combine(projectDirectory ?? string.Empty, fileName);
            string content = System.IO.File.Exists(template) ? System.IO.File.ReadAllText(template) : TemplateFiles.Read(fileName);
            // A null from TemplateFiles.Read means there is neither a project copy nor a default,
            // so this throws.
            if (content == null)
            {
                throw new FileNotFoundException($"No Wasim input template {fileName}.");
            }

            // Lookups are exact and case-sensitive. For example, with depth 30, "#DEPTH#" becomes
            // "30", while "#depth#" is left as it is.
            content = Field.Replace(content, m => values.TryGetValue(m.Value, out string value) ? value : m.Value);
            Directory.CreateDirectory(workingDirectory);
            // Any file already in the working folder with this name is overwritten.
            System.IO.File.WriteAllText(Path.Combine(workingDirectory, fileName), content);
        }

        private static string Number(double value)
        {
            // "R" gives text that parses back to the same double and uses '.' whatever the machine
            // culture; 0.1 becomes "0.1" and 1e-5 becomes "1E-05".
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Flag(bool value)
        {
            return value ? "1" : "0";
        }
    }
}
