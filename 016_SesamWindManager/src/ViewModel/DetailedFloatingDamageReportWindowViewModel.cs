/*
 * Shows a list of floating fatigue damage results in a window and offers two actions: saving the
 * rows to a text file, and opening the folder of the selected load case in Explorer. The
 * constructor copies the results, stores the project folder and report type, and then creates both
 * commands. The save action goes from the save dialog in SaveToFile() to the overload that writes
 * the file and raises OnReportSaved. Both actions log exceptions instead of passing them to the
 * caller.
 */
using MELVENIX.Sesam.Results.Floating.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using SesamWindManager.Mvvm;

namespace SesamWindManager.ViewModel
{
    public class DetailedFloatingDamageReportWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Static, so one logger serves every window; it is named after this class.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Read by the open-folder action; that command can run only while this is non-null.
        /// </summary>
        public FatigueDamageResultModel SelectedFlsCombination { get; set; }
        public ObservableCollection<FatigueDamageResultModel> DetailedDamageReport { get; }
        public string ProjectFolderPath { get; }
        public FloatingFlsReportType? FlsReportType { get; }
        /// <summary>
        /// Raised only after a successful write, with the fixed values "Floating", "FLS" and
        /// "Detailed" and the report type's name, or an empty string when the type is null.
        /// </summary>
        internal Action<string, string, string, string> OnReportSaved { get; set; }
        /// <summary>
        /// False when FlsReportType is null.
        /// </summary>
        public bool IsElementScreeningCheck => FlsReportType == FloatingFlsReportType.ElementScreening;
        public bool IsHotSpotMultiDirectionalCheck => FlsReportType == FloatingFlsReportType.HotSpotMultiDirectional;

        public DetailedFloatingDamageReportWindowViewModel(IEnumerable<FatigueDamageResultModel> detailedDamageReport,
            string projectFolderPath,
            FloatingFlsReportType? flsFlsReportType)
        {
            // Copies the given sequence, so later changes to the caller's collection do not show
            // here.
            DetailedDamageReport = new ObservableCollection<FatigueDamageResultModel>(detailedDamageReport);
            ProjectFolderPath = projectFolderPath;
            FlsReportType = flsFlsReportType;

            InitializeDelegateCommands();
        }

        private void InitializeDelegateCommands()
        {
            SaveToFileCommand = new DelegateCommand(SaveToFile, CanSaveToFileCommand);
            OpenWaveWindCombinationFolderCommand = new DelegateCommand(OpenWaveWindCombinationFolder, CanRunOpenWaveWindCombinationFolderCommand);
        }

        public string FloatingDamageColumnName => "Damage";

        public ICommand SaveToFileCommand { get; private set; }

        public bool CanSaveToFileCommand()
        {
            // The save command is enabled only while the report has at least one row.
            return DetailedDamageReport != null && DetailedDamageReport.Any();
        }

        public void SaveToFile()
        {
            // An empty report returns before any dialog is shown.
            if (DetailedDamageReport.Count <= 0)
            {
                return;
            }

            // The suggested name is "detailed damage report - " followed by the report type's
            // description in lower case; RestoreDirectory puts the process's current directory
            // back after the dialog closes.
            var saveDialog = new SaveFileDialog
            {
                Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*",
                InitialDirectory = ProjectFolderPath,
                FileName = "detailed damage report - " + FlsReportType.GetDescription().ToLowerInvariant(),
                RestoreDirectory = true
            };

            // Cancelling or closing the dialog writes nothing.
            if (saveDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (DetailedDamageReport.Count > 0)
            {
                SaveToFile(saveDialog.FileName);
            }
        }

        /// <summary>
        /// Writes a snapshot list of the current rows; the file name is used as given, with no
        /// check here.
        /// </summary>
        internal void SaveToFile(string fileName)
        {
            try
            {
                FloatingResultsWriter.FloatingFlsToFile(DetailedDamageReport.ToList(),
                             fileName,
                             FlsReportType,
                             true,
                             false);

                OnReportSaved?.Invoke("Floating",
                    "FLS",
                    "Detailed",
                    FlsReportType?.ToString() ?? "");
            }
            catch (Exception ex)
            {
                // A failed write is only logged: the caller gets no signal, and OnReportSaved is
                // not raised.
                Log.Error($"Exception in {MethodBase.GetCurrentMethod()?.Name}: ", ex);
            }
        }

        public ICommand OpenWaveWindCombinationFolderCommand { get; private set; }

        public bool CanRunOpenWaveWindCombinationFolderCommand()
        {
            return SelectedFlsCombination != null;
        }

        public void OpenWaveWindCombinationFolder()
        {
            Log.Info(nameof(OpenWaveWindCombinationFolder));
            try
            {
                var loadCaseId = SelectedFlsCombination.LoadCaseId;
                var loadCaseName = SelectedFlsCombination.LoadCaseName;

                // If either the id or the name is missing, nothing opens and nothing is logged.
                if (string.IsNullOrEmpty(loadCaseId) || string.IsNullOrEmpty(loadCaseName))
                {
                    return;
                }

                // The folder path is built from the project folder, the load case name and the
                // load case id.
                string wavewindCombinationFolder = FileUtils.GetLoadCasePath(ProjectFolderPath, loadCaseName, loadCaseId);

                // This check builds the debug message only when debug logging is on.
                if (Log.IsDebugEnabled)
                {
                    Log.Debug("Open the folder: " + wavewindCombinationFolder);
                }

                StartApplication.StartExplorer(wavewindCombinationFolder);
            }
            catch (Exception ex)
            {
                Log.Error($"Exception in {MethodBase.GetCurrentMethod()?.Name}: ", ex);
            }
        }
    }
}
