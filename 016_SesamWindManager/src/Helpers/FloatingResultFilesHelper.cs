using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using SesamWindModel;
using System.IO;

namespace SesamWindManager.Helpers
{
	internal static class FloatingResultFilesHelper
	{
        public static string GetFloatingResultFileNameAndPath(
            string projectFolderPath, SesamWindExtensionSetUpWaveWindCombination wwc, 
            SesamWindExtensionSetUpProjectSettings projectSettings, FloatingFlsReportType reportType)
        {
            // The superelement number is taken from the structure file name and picks the report
            // file name for that superelement.
            var superelementNumber = MELVENIX.Sesam.Wind.Helpers.File.FileNames.GetSuperelementNumberFromStructureFileName(projectSettings.StructureFile);
            var floatingFlsReport = FloatingHelper.GetSinFileNameForFloatingFlsReport(reportType, superelementNumber);

            // Use the method that generates the wwc folder path with the inputted wwc number or takes existing folder path if exists
            var wwcFolderPath = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(projectFolderPath, wwc);
            return Path.Combine(wwcFolderPath, floatingFlsReport);
        }
    }
}
