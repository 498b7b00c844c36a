/*
 * Runs the ULS member or punch check summary for the selected wave-wind combinations on a
 * background task. It adds progress increments to a counter, publishes the returned rows as the
 * result table and sets a status line. When a telemetry proxy is set, it logs timing, machine and
 * model-size data. Each check type has its own busy flag: a new run of the same type polls until
 * the previous run clears it, and finally clears it even after an exception. Reading errors are
 * passed on as messages and, outside DOS mode, open a dialog once the run has ended.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MELVENIX.Sesam.Results.Floating;
using MELVENIX.Sesam.Results.Floating.Accumulation;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using static SesamWindManager.Controls.WorkspaceTypeSelector;
using SesamWindManager.Helpers;
using SesamWindManager.Models;
using SesamWindManager.View;

namespace SesamWindManager.ViewModel

{
public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        #region UlsCheckCommands

        /// <summary>
        /// punchCheck selects which results are summarised and which table, counter and busy flag
        /// are used; the two branches differ only in these and in the telemetry CheckType.
        /// </summary>
        public async Task DoUlsMemberCheck(bool punchCheck)
        {
            // Without a combination table there is nothing to summarise, so the method returns
            // before any flag, status or table is touched.
            if (Model.WaveWindCombination == null)
                return;

            // Either branch sets this when reading reports errors; finally reads it after the busy
            // flag has been lowered.
            var showAlertFileErrors = false;
            try
            {
                // The combination and framework-run counts are used here only as telemetry
                // measures; the first tuple item is discarded.
                var (_, numberOfCombinations, numberOfFrameworkRuns) =
                    MELVENIX.Sesam.Wind.DamageResults.Helpers.GetSelectedCombinationsInfo(Model);
                
                // Model size is taken from the first selected combination before the check starts,
                // and in this method it only feeds telemetry.
                var modelData = MELVENIX.Sesam.Wind.DamageResults.Helpers.GetModelDataFromFirstSelectedCombination(ProjectFolderPath, Model);

                if (!punchCheck)
                {
                    //first we wait for the end of a running Member Check
                    while (UlsMemberResultReadingInProgress)
                    {
                        // The short awaited delay keeps the calling thread free while waiting;
                        // there is no timeout, so the wait lasts as long as the other run.
                        await Task.Delay(1);
                    }

                    // Raised before the first await and lowered only in finally, so a second
                    // member check waits until this one ends.
                    UlsMemberResultReadingInProgress = true;
                    ActualStatus = $"Aggregating ULS Member Check Results.";

                    // The counter restarts at zero so the progress callbacks below add up only
                    // this run's work.
                    NumberOfUlsMemberResultsCalculated = 0;
                    // Clearing the old table empties the displayed rows while the summary is
                    // computed; the table is later replaced by the returned list, not refilled.
                    if (UlsMemberResultsTable is not null)
                        UlsMemberResultsTable.Clear();

                    var stopWatch = Stopwatch.StartNew();
                    // false selects member results. The Progress<int> is created inside the
                    // Task.Run lambda, so it captures no UI context and its callbacks run on pool
                    // threads, possibly at the same time; Interlocked.Add keeps the running total
                    // exact, e.g. increments 3 and 5 give 8.
                    var (ulsResultsTableRows, errorMessages) = await Task.Run(() => UlsDam.CalculateSummaryOfResults(Model, ProjectFolderPath, false, new Progress<int>((value) =>
                    {
                        NumberOfUlsMemberResultsCalculated = Interlocked.Add(ref numberOfUlsMemberResultsCalculated,value);
                    })));

                    stopWatch.Stop();

                    // With no TelemetryProxy the null-conditional yields null and ?? substitutes a
                    // completed task, so the await finishes at once and logging is skipped.
                    await (TelemetryProxy?.LogEvent("Results ULS Fixed", new Dictionary<string, string>()
                                {
                                    ["CheckType"] = "MemberCheck",
                                    ["CodeCheckWithSesamCore"] = Model.ProjectSettings.CodeCheckWithSesamCore.ToString(),
                                },
                                new Dictionary<string, double>()
                                {
                                    ["numberOfCombinations"] = numberOfCombinations,
                                    ["NumberOfFrameworkRuns"] = numberOfFrameworkRuns,
                                    ["ElapsedTimeInSeconds"] = MELVENIX.Sesam.Wind.DamageResults.Helpers.RoundUpToNearest30Seconds(stopWatch.Elapsed.TotalSeconds),
                                    ["NumberOfProcessors"] = Utils.GetAvailableProcessors(),
                                    ["AvailableDiskSpaceInGB"] = Utils.GetTotalFreeSpaceInGb(ProjectFolderPath),
                                    ["AvailableMemoryInGB"] = Utils.GetAvailableMemoryInGb(),
                                    ["NumberOfNodes"] = modelData.NumberOfNodes,
                                    ["NumberOfElements"] = modelData.NumberOfElements,
                                    ["ElementsBetweenSeaLevelAndMudLine"] = modelData.ElementsBetweenSeaLevelAndMudLine,
                                }) ?? Task.CompletedTask);

                    UlsMemberResultsTable = ulsResultsTableRows;
                    
                    // An error only marks the run for the dialog; rows that were read are still
                    // kept and shown.
                    if (errorMessages.Any())
                    {
                        showAlertFileErrors = true;
                    }

                    DisplayMessages(errorMessages);

                    // An empty table, rather than an exception, is the sign that nothing could be
                    // read, and it gives the status asking the user to check file locations.
                    ActualStatus = UlsMemberResultsTable!.Count > 0
                        ? "ULS Member Check results ready."
                        : "No results could be read. Please check if the necessary files are in the correct locations.";
                }
                else
                {
                    //first we wait for the end of a running Punch Check
                    while (UlsPunchResultReadingInProgress)
                    {
                        await Task.Delay(1);
                    }

                    // Same sequence as the member branch, using the punch flag, counter and table.
                    UlsPunchResultReadingInProgress = true;
                    ActualStatus = $"Aggregating ULS Punch Check Results.";

                    NumberOfUlsPunchResultsCalculated = 0;

                    if (UlsPunchResultsTable is not null)
                        UlsPunchResultsTable.Clear();


                    var stopWatch = Stopwatch.StartNew();
                    // true selects punch-check results; increments accumulate into the punch
                    // counter the same way.
                    var (ulsResultsTableRows, errorMessages) = await Task.Run(() => UlsDam.CalculateSummaryOfResults(Model, ProjectFolderPath, true, new Progress<int>((value) =>
                    {
                        NumberOfUlsPunchResultsCalculated = Interlocked.Add(ref numberOfUlsPunchResultsCalculated,value);
                    })));

                    stopWatch.Stop();

                    // Logged under the same event name as the member check and told apart only by
                    // CheckType.
                    await (TelemetryProxy?.LogEvent("Results ULS Fixed", new Dictionary<string, string>()
                                {
                                    ["CheckType"] = "PunchCheck",
                                    ["CodeCheckWithSesamCore"] = Model.ProjectSettings.CodeCheckWithSesamCore.ToString(),
                                },
                                new Dictionary<string, double>()
                                {
                                    ["numberOfCombinations"] = numberOfCombinations,
                                    ["NumberOfFrameworkRuns"] = numberOfFrameworkRuns,
                                    ["ElapsedTimeInSeconds"] = MELVENIX.Sesam.Wind.DamageResults.Helpers.RoundUpToNearest30Seconds(stopWatch.Elapsed.TotalSeconds),
                                    ["NumberOfProcessors"] = Utils.GetAvailableProcessors(),
                                    ["AvailableDiskSpaceInGB"] = Utils.GetTotalFreeSpaceInGb(ProjectFolderPath),
                                    ["AvailableMemoryInGB"] = Utils.GetAvailableMemoryInGb(),
                                    ["NumberOfNodes"] = modelData.NumberOfNodes,
                                    ["NumberOfElements"] = modelData.NumberOfElements,
                                    ["ElementsBetweenSeaLevelAndMudLine"] = modelData.ElementsBetweenSeaLevelAndMudLine
                                }) ?? Task.CompletedTask);

                    UlsPunchResultsTable = ulsResultsTableRows;

                    if (errorMessages.Any())
                    {
                        showAlertFileErrors = true;
                    }

                    DisplayMessages(errorMessages);

                    ActualStatus = UlsPunchResultsTable!.Count > 0
                        ? "ULS Punch Check results ready."
                        : "No results could be read. Please check if the necessary files are in the correct locations.";
                }
                    
            }
            catch (Exception exception)
            {
                // The text returned by Log.Debug also becomes the status, so the failure is
                // visible to the user and not only in the log.
                var msg = Log.Debug(exception);
                var methodName = MethodBase.GetCurrentMethod()?.Name;
                Log.Error(
                    $"Exception in {methodName}: {msg}");
                ActualStatus = msg;
            }
            finally
            {
                // Only the flag of the branch that ran is lowered, which lets a waiting run of the
                // same type continue.
                if (!punchCheck)
                    UlsMemberResultReadingInProgress = false;
                else
                    UlsPunchResultReadingInProgress = false;

                // The modal dialog is skipped in DOS mode and appears only after the busy flag has
                // been lowered.
                if (!IsDosMode && showAlertFileErrors)
                {
                    _ = new MessageWindow("Some of the selected DLCs do not have damage results. Please check the log for more details.", "File errors", MessageBoxButton.OK,
                        Properties.Settings.Default.WindowScaleFactor, 60).ShowDialog();
                }
            }
        }
        #endregion

        /// <summary>
        /// Three autofill choices: a matching load case file name fills either the file column
        /// alone or both the file and folder columns, or a matching folder name fills both.
        /// </summary>
        private enum AutofillCoupledAnalysisOption
        {
            FileColumnBasedOnMatchingLoadCaseFileName,
            FileAndFolderColumnsBasedOnMatchingLoadCaseFileName,
            FileAndFolderColumnsBasedOnMatchingLoadCaseFolderName
        }

    }
}
