/*
 * Finds the longest name among the output files a load case will produce, with and without
 * framework subfolders. It builds candidate names from the root prefix and the run options and
 * keeps the longest. A reactions CSV is counted only when the matching Sestra input file in the
 * project directory has a DREA line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers
{
    public static class SesamWindLoadCaseHelper
    {
        public static string GetMaxFileNameSuperelement(SesamWindLoadcase lc)
        {
            var list = new List<string>();
            var prefix = lc.RootPrefix;

            list.Add($"{prefix}withWave_R1.SIN");
            list.Add($"brsSesam{prefix}withWave_T1_log.TXT");

            if (lc.ConvertFormat == SuperelementFormatType.BHawC && SestraInpContainsLineThatStartsWithDREA(lc, "SESTRA_SPATIALCONVERGENCE.INP"))
            {
                list.Add($"{prefix}withWave__reactions_lohi1.csv");
            }

            // OrderBy is stable, so among names of equal length the one added last wins. With
            // prefix AB, ABwithWave_R1.SIN has 17 characters and brsSesamABwithWave_T1_log.TXT has
            // 29, so the log name is returned unless the 31-character reactions name is added.
            return list.OrderBy(f => f.Length).Last();
        }

        public static string GetMaxFileNameConsideringFWFolders(SesamWindLoadcase lc)
        {
            var list = new List<string>();

            if (lc.RunFramework)
            {
                // For framework runs the longest folder and the longest in-folder name are joined.
                // If either is empty, an empty entry is added, so only the main file name counts.
                var fWFolder = GetFWFolderNameWithMaxLength(lc);
                var fileInFolder = GetMaxFileName(lc, filesInFWFolder: true);

                if (!string.IsNullOrEmpty(fWFolder) && !string.IsNullOrEmpty(fileInFolder))
                {
                    list.Add(Path.Combine(fWFolder, fileInFolder));
                }
                else
                {
                    list.Add(string.Empty);
                }
            }

            var mainFile = GetMaxFileName(lc, filesInFWFolder: false);
            list.Add(!string.IsNullOrEmpty(mainFile) ? mainFile : string.Empty);

            return list.OrderBy(f => f.Length).Last();
        }

        private static string GetMaxFileName(SesamWindLoadcase lc, bool filesInFWFolder)
        {
            var prefix = lc.RootPrefix;
            var list = new List<string>();

            if (filesInFWFolder)
            {
                // Framework file names start with ..\, so they are counted relative to the
                // framework folder's parent. With no framework run the result is an empty name.
                if (lc.RunFramework)
                {
                    // LIS-file.
                    list.Add($"FatigueCheckPositions.LIS");

                    // Forces for FrameWork elements.
                    list.Add(lc.RunMerger ? @$"..\{prefix}withWave_new_F1.SIN" : @$"..\{prefix}withWave_F1.SIN");
                }
                else
                {
                    list.Add(string.Empty);
                }
            }

            else
            {
                // Sesam-Manager logfile.
                list.Add($"brsSesam{prefix}sestraT1_log.TXT");

                // omega2-forces.
                list.Add(lc.RunMerger ? $"{prefix}withWave_new_S1.FEM" : $"{prefix}_withWave_S1.FEM");

                // Interface point reactions.
                if (lc.DoDynamicAnalysis)
                {
                    // Modal superposition and time integration read different Sestra input files;
                    // the reactions CSV is counted only if the chosen file has a DREA line.
                    string inpFileName = lc.DoDynamicanalysisModelSuperPosition ? "SESTRA_DYNAMICMODALSUPERPOSITION.INP" : "SESTRA_DYNAMICTIMEINTEGRATION.INP";

                    if (SestraInpContainsLineThatStartsWithDREA(lc, inpFileName))
                    {
                        list.Add(lc.RunMerger ? $"{prefix}withWave_new__reactions_lohi1.csv" : $"{prefix}withWave__reactions_lohi1.csv");
                    }
                }
            }

            return list.OrderBy(f => f.Length).Last();
        }

        public static string GetFWFolderNameWithMaxLength(SesamWindLoadcase lc)
        {
            var prefix = string.Empty;
            var list = new List<string>();
            // Searches one folder level more than the number of additional framework files; e.g. 2
            // additional files give levels 0, 1 and 2.
            int count = lc.Model.ProjectSettings.NumberOfAdditionalFrameworkFiles + 1;

            for (var i = 0; i < count; i++)
            {
                var allFolders = FindFolder.GetListOfFrameworkSubFolders(lc.RunWillNotUseDirectResultInputFile(),
                                                                 lc.Combination.LoadFactorEnvironment,
                                                                 lc.Combination.LoadFactorGravity,
                                                                 lc.Combination.LoadFactorBuoyancy,
                                                                 root: prefix,
                                                                 level: i,
                                                                 false);

                var sortedFolders = allFolders.OrderBy(f => f.folderName.Length);

                // Each level must yield at least one folder, otherwise Last throws
                // InvalidOperationException.
                var maxFolderFound = sortedFolders.Last();

                list.Add(maxFolderFound.folderName);
            }

            // Returns the longest folder of the deepest level searched, not the longest over all
            // levels.
            return list.Last();
        }

        private static bool SestraInpContainsLineThatStartsWithDREA(SesamWindLoadcase lc, string inpFileName)
        {
            try
            {
                // Any exception, including one from a missing file, is swallowed and read as no
                // DREA line.
                return SestraInputFile.SestraInpContainsDrea(Path.Combine(lc.ProjectDirectory, inpFileName));
            }
            catch (Exception) { }

            return false;
        }
    }
}
