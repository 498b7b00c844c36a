using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    /// <summary>
    /// A SESTRA_*.INP of the project is valid when it holds every #NAME# field of the default template,
    /// so each load case gets its own prefixes, superelement, time step and output.
    /// </summary>
    public static class SestraInputFileValidator
    {
        /// <summary>
        /// Checks the template the file was written from; the default template is always valid.
        /// </summary>
        public static bool ValidateSuperelement(SestraInputFile sestraInputFile, out string message)
        {
            message = string.Empty;
            if (sestraInputFile.ProjectTemplatePath == null)
            {
                return true;
            }

            return IsOk(Path.GetDirectoryName(sestraInputFile.ProjectTemplatePath), sestraInputFile.TemplateName, true, out message);
        }

        /// <param name="fieldsRequired">false checks only that the file exists</param>
        public static bool IsInputFileOk(bool doQuasiStaticAnalysis, bool doDynamicAnalysis, bool fieldsRequired, string structureFile, string projectFolderPath, out string message)
        {
            string name = SestraInputFile.GetSestraInputFileName(SuperelementFormatType.None, doQuasiStaticAnalysis, doDynamicAnalysis);
            bool ok = IsOk(projectFolderPath, name, fieldsRequired, out message);
            if (!ok && !string.IsNullOrEmpty(structureFile))
            {
                message += $" (structure file {structureFile})";
            }

            return ok;
        }

        public static bool IsSuperelementInputFileOk(string projectFolderPath, SuperelementFormatType formatType, ref string message)
        {
            bool ok = IsOk(projectFolderPath, SestraInputFile.GetSestraInputFileName(formatType, false, false), true, out string msg);
            if (!ok)
            {
                message = msg;
            }

            return ok;
        }

        private static bool IsOk(string projectFolderPath, string fileName, bool fieldsRequired, out string message)
        {
            message = string.Empty;
            if (!System.IO.File.Exists(Path.Combine(projectFolderPath ?? string.Empty, fileName)))
            {
                message = $"{fileName} does not exist in the workspace folder.";
                return false;
            }

            List<string> missing = fieldsRequired ? SestraInputFile.MissingFields(projectFolderPath, fileName) : new List<string>();
            if (missing.Count > 0)
            {
                message = $"{fileName} must be updated; it lacks {string.Join(", ", missing)}.";
                return false;
            }

            return true;
        }
    }
}
