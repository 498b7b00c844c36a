using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    /// <summary>
    /// Writes the SESTRA.INP of a load case from the template of the project folder (one of the
    /// SESTRA_*.INP files, or the default template when the project has none). The template is a
    /// Sestra command file whose #NAME# fields are filled in for the load case.
    /// </summary>
    public class SestraInputFile
    {
        [Flags]
        public enum OutputModes
        {
            None = 0,
            DreFe = 1,
            Superelement = 2,
            WriteStressResults2000 = 4,
            WriteStatusJointsDisplacements = 8
        }

        public const string Static = "SESTRA_STATIC.INP";
        public const string DynamicTimeIntegration = "SESTRA_DYNAMICTIMEINTEGRATION.INP";
        public const string DynamicModalSuperposition = "SESTRA_DYNAMICMODALSUPERPOSITION.INP";
        public const string SuperElement = "SESTRA_SUPERELEMENT.INP";
        public const string SpatialConvergence = "SESTRA_SPATIALCONVERGENCE.INP";
        public const string SpectralConvergence = "SESTRA_SPECTRALCONVERGENCE.INP";

        private static readonly Regex Field = new Regex("#[A-Z]+#");

        private readonly string projectDirectory;
        private readonly string workingDirectory;
        private readonly string fileName;

        public SestraInputFile(string projectDirectory, string workingDirectory, string fileName = "SESTRA.INP")
        {
            this.projectDirectory = projectDirectory;
            this.workingDirectory = workingDirectory;
            this.fileName = fileName;
        }

        public int TopLevelSuperElement { get; set; } = 1;
        public OutputModes OutputMode { get; set; } = OutputModes.DreFe;
        public bool FixedStructureType { get; set; } = true;

        /// <summary>The SESTRA_*.INP template the last CreateInputFile used.</summary>
        public string TemplateName { get; private set; }

        /// <summary>The project file of TemplateName, or null when the default template was used.</summary>
        public string ProjectTemplatePath { get; private set; }

        public string GetFileWithFullPath()
        {
            return Path.Combine(workingDirectory, fileName);
        }

        public void CreateInputFile(SestraInputPrefixes prefixes, string elementToRun, bool doDynamicAnalysis, double timeIncrement,
                                    bool doModalSuperposition, int numberOfEigenvalues, int numberOfSuperElementPoints,
                                    double rayleighDampingMassMatrixFactor, double rayleighDampingStiffnessMatrixFactor,
                                    SuperelementFormatType convertFormat)
        {
            TemplateName = GetTemplateName(elementToRun, doDynamicAnalysis, doModalSuperposition, convertFormat);
            string content = ReadTemplate(projectDirectory, TemplateName, out string projectTemplatePath);
            ProjectTemplatePath = projectTemplatePath;
            if (content == null)
            {
                throw new FileNotFoundException($"No template for {TemplateName}.");
            }

            var values = new Dictionary<string, string>
            {
                ["#SUPERELEMENT#"] = TopLevelSuperElement.ToString(CultureInfo.InvariantCulture),
                ["#STRUCTUREPREFIX#"] = prefixes.StructurePrefix ?? string.Empty,
                ["#LOADPREFIX#"] = prefixes.LoadsPrefix ?? string.Empty,
                ["#RESULTPREFIX#"] = prefixes.ResultsPrefix ?? string.Empty,
                ["#ELEMENT#"] = elementToRun,
                ["#ANALYSIS#"] = doModalSuperposition ? "MODAL" : doDynamicAnalysis ? "DYNAMIC" : "STATIC",
                ["#TIMEINCREMENT#"] = Number(timeIncrement),
                ["#EIGENVALUES#"] = numberOfEigenvalues.ToString(CultureInfo.InvariantCulture),
                ["#SUPERELEMENTPOINTS#"] = numberOfSuperElementPoints.ToString(CultureInfo.InvariantCulture),
                ["#RAYLEIGHMASS#"] = Number(rayleighDampingMassMatrixFactor),
                ["#RAYLEIGHSTIFFNESS#"] = Number(rayleighDampingStiffnessMatrixFactor),
                ["#OUTPUT#"] = ((int)OutputMode).ToString(CultureInfo.InvariantCulture),
                ["#FIXED#"] = FixedStructureType ? "1" : "0",
                ["#FORMAT#"] = convertFormat.ToString()
            };
            content = Field.Replace(content, m => values.TryGetValue(m.Value, out string value) ? value : m.Value);

            Directory.CreateDirectory(workingDirectory);
            System.IO.File.WriteAllText(GetFileWithFullPath(), content);
        }

        /// <summary>
        /// The template of the analysis: superelement runs ("BHawC", "BHawCEigenvalue") use the
        /// superelement, spatial or spectral convergence template by format; the others the modal,
        /// time integration or static template.
        /// </summary>
        internal static string GetTemplateName(string elementToRun, bool doDynamicAnalysis, bool doModalSuperposition, SuperelementFormatType convertFormat)
        {
            if (elementToRun != null && elementToRun.StartsWith("BHawC", StringComparison.Ordinal))
            {
                return GetSestraInputFileName(convertFormat, false, doDynamicAnalysis) is var name && (name == SpatialConvergence || name == SpectralConvergence)
                    ? name
                    : SuperElement;
            }

            if (doModalSuperposition)
            {
                return DynamicModalSuperposition;
            }

            return doDynamicAnalysis ? DynamicTimeIntegration : Static;
        }

        public static string GetSestraInputFileName(SuperelementFormatType formatType, bool doQuasiStaticAnalysis, bool doDynamicAnalysis)
        {
            switch (formatType)
            {
                case SuperelementFormatType.SpatialConvergence:
                    return SpatialConvergence;
                case SuperelementFormatType.SpectralConvergence:
                    return SpectralConvergence;
                case SuperelementFormatType.None:
                    if (doQuasiStaticAnalysis)
                    {
                        return Static;
                    }

                    return doDynamicAnalysis ? DynamicTimeIntegration : DynamicModalSuperposition;
                default:
                    return SuperElement;
            }
        }

        /// <summary>
        /// Writes the default template over the project file; false when there is no default of that name.
        /// </summary>
        public static bool SetInputFileToDefault(string projectFolderPath, string sestraInputFileName)
        {
            return TemplateFiles.CopyTo(sestraInputFileName, projectFolderPath, sestraInputFileName);
        }

        /// <summary>
        /// The spatial convergence file needs an update when it lacks a #NAME# field of the default template.
        /// </summary>
        public static bool SestraSpatialConvergenceInputFileNoUpdateNeeded(string projectFolderPath)
        {
            return !MissingFields(projectFolderPath, SpatialConvergence).Any();
        }

        /// <summary>
        /// True when a line starts with DREA (reactions are written); throws when the file cannot be read.
        /// </summary>
        public static bool SestraInpContainsDrea(string sestraInputFilePath)
        {
            return System.IO.File.ReadAllLines(sestraInputFilePath).Any(l => l.StartsWith("DREA", StringComparison.Ordinal));
        }

        /// <summary>
        /// Prescribed motions in a modal superposition need static correction: the FRSP command
        /// must give SCORR 1 (written "SCORR 1" or "SCORR=1").
        /// </summary>
        public static (bool isOk, string message) CheckThatFrpsScorrIsOne(string projectFolderPath, string fileName)
        {
            string path = Path.Combine(projectFolderPath, fileName);
            if (!System.IO.File.Exists(path))
            {
                return (false, $"{fileName} does not exist.");
            }

            string frsp = System.IO.File.ReadAllLines(path).FirstOrDefault(l => l.TrimStart().StartsWith("FRSP", StringComparison.OrdinalIgnoreCase));
            if (frsp == null)
            {
                return (false, $"{fileName} has no FRSP command; SCORR must be 1 when displacements or accelerations are prescribed.");
            }

            string[] tokens = frsp.Replace("=", " ").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int index = Array.FindIndex(tokens, t => t.Equals("SCORR", StringComparison.OrdinalIgnoreCase));
            bool isOne = index >= 0 && index + 1 < tokens.Length &&
                         double.TryParse(tokens[index + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out double scorr) && scorr == 1.0;
            return isOne
                ? (true, string.Empty)
                : (false, $"SCORR on the FRSP command of {fileName} must be 1 when displacements or accelerations are prescribed.");
        }

        /// <summary>
        /// The #NAME# fields of the default template that the project file lacks; all of them when the project file is missing.
        /// </summary>
        internal static List<string> MissingFields(string projectFolderPath, string templateName)
        {
            string defaultContent = TemplateFiles.Read(templateName) ?? string.Empty;
            string path = Path.Combine(projectFolderPath ?? string.Empty, templateName);
            string projectContent = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : string.Empty;
            return Field.Matches(defaultContent).Select(m => m.Value).Distinct()
                        .Where(f => !projectContent.Contains(f, StringComparison.Ordinal)).ToList();
        }

        private static string ReadTemplate(string projectDirectory, string templateName, out string projectTemplatePath)
        {
            projectTemplatePath = string.IsNullOrEmpty(projectDirectory) ? null : Path.Combine(projectDirectory, templateName);
            if (projectTemplatePath != null && System.IO.File.Exists(projectTemplatePath))
            {
                return System.IO.File.ReadAllText(projectTemplatePath);
            }

            projectTemplatePath = null;
            return TemplateFiles.Read(templateName);
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
