/*
 * Prepares and tracks a run of the Splice executable for one wind load case, and writes the Sestra
 * input that goes with it. PreExecute sets the combination's job status, checks the input data and
 * records the application versions. It then builds the Sestra input, and gravity loads when self
 * weight is included, through PrepareForSestra. Last, it copies splice.inp from the project folder
 * into the load case's working folder. PostExecute refreshes the status and records the end time
 * under the same two application names. PrepareForSestra reads and rewrites the structure file
 * inside lc.WorkingDirectory and also reads its _withWave_S1 sibling there, so both must already
 * be in that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public class SpliceTask : SesamExecutableTask<SesamWindLoadcase>
    {
        // Logger
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodInfo.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Text used in job status messages, set once in the constructor to "Splice + Sestra".
        /// </summary>
        private string ApplicationDisplay { get; set; }

        /// <summary>
        /// The same list is passed to the version start record in PreExecute and to the end-time
        /// record in PostExecute, so the two records cover the same applications.
        /// </summary>
        private readonly List<string> applicationNames = new List<string>
        {
            "Splice",
            "Sestra"
        };

        public SpliceTask()
        {
            Application = "Splice";
            // Built from Application, so it must come after that assignment.
            ApplicationDisplay = Application + " + Sestra";
            DefaultExecutableName = "Splice";
            ExpectedReturnCode = 0;
            ApplicationHasNoStandardErrorStream = true;
            Name = "Run Splice";
        }



        protected override void PreExecute(IScope scope, object context)
        {
            // All preparation is done by the public overload, which needs no scope. The status is
            // then set again from the same load case.
            PreExecute(context);
            SetJobStatus(context.GetLc());
        }

        public void PreExecute(object context)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("PreExecute");
            }
            SesamWindLoadcase lc = context.GetLc();
            // Every failure in these steps goes to LogAndThrowException with the working
            // directory, application and current method name.
            try
            {
                SetJobStatus(lc);
                CheckUpdateInputData(lc);
                WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, applicationNames);
                PrepareForSestra(lc);
                CopySpliceInpFromProjectFolderToCombinationFolder(lc, Application);
            }
            catch (Exception e)
            {
                LogAndThrowException(e, lc.WorkingDirectory, Application, MethodBase.GetCurrentMethod()?.Name);
            }
        }

        /// <summary>
        /// Every exception is swallowed, so a status update cannot stop the task. A null
        /// Combination leaves the status unchanged.
        /// </summary>
        private void SetJobStatus(SesamWindLoadcase lc)
        {
            try
            {
                if (lc.Combination!= null)
                {
                    lc.Combination.JobStatus = "Processing in " + ApplicationDisplay;
                }
            }
            catch
            {
                // Just ignore
            }
        }

        public static void CopySpliceInpFromProjectFolderToCombinationFolder(SesamWindLoadcase lc, string application = "")
        {
            try
            {
                // splice.inp is always taken from the project directory and overwrites any copy in
                // the working directory on every run.
                string source = Path.Combine(lc.ProjectDirectory, "splice.inp");
                if (!File.Exists(source))
                {
                     LogAndThrowException("Splice input file " + source + " does not exist", lc.WorkingDirectory, application);
                }
                string target = Path.Combine(lc.WorkingDirectory, "splice.inp");
                // File.Copy with overwrite fails on a read-only destination, so the target's
                // attributes are reset before the copy. They are reset again afterwards because
                // File.Copy carries the source's attributes onto the new file.
                ExecutionFileHelper.SetFileAttributeToNormal(target);
                File.Copy(source, target, true);
                ExecutionFileHelper.SetFileAttributeToNormal(target);
            }
            catch (Exception e)
            {
                // lc?. keeps the handler itself from failing when lc is null; the working
                // directory is then passed as null.
                LogAndThrowException(e, lc?.WorkingDirectory, application);
            }
        }

        protected override void PostExecute(IScope scope, object context)
        {
            SesamWindLoadcase lc = context.GetLc();
            SetJobStatus(lc);
            WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, applicationNames);
        }

        protected static void PrepareForSestra(SesamWindLoadcase lc)
        {
            // Removes earlier generated output for this FEM file number before new files are
            // written.
            ExecutionFileHelper.DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, lc.StructureFileName, lc.WindMergeData.FemFileNumber);
            string structureFile = Path.Combine(lc.WorkingDirectory, lc.StructureFileName);
            // The discretization comes from the sibling file: for example "jacket_T1.FEM" becomes
            // "jacket_withWave_S1.FEM". If the name has no exact "_T1.FEM", the path stays
            // unchanged.
            Discretization discretization = DiscretizationReader.Read(structureFile.Replace("_T1.FEM" , "_withWave_S1.FEM"));
            int start = discretization.Index.Start;
            int end = discretization.Index.End;
            // Source and target are the same path, so the structure file is rewritten in place
            // with cards for the discretization's index range from start to end.
            UpdateT1Fem.AddBSellCards(structureFile, structureFile, start, end);

            string structurePrefix = FileNames.GetStructureFilePrefix(Path.GetFileName(lc.StructureFilePath));
            lc.SestraInputFile = FileNames.FindWaveLoadsFile(lc.StructureFilePath, lc.WindMergeData.FemFileNumber, lc.WorkingDirectory, false);
            string sestraPrefix = FileNames.GetSestraFilePrefix(lc.SestraInputFile);

            int numberOfOfSuperElementPoints = ExecutionFileHelper.GetNumberOfOfSuperElementPoints(lc);
            SestraInputFile sestraInputFile = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory, "SESTRA.INP");
            // The stress-stiffening flag selects between the two single-superelement input file
            // types.
            string inputFileType = lc.DoStressStiffening ? "SingleSuperElementWithStressStiffening" : "SingleSuperElement";

            // structurePrefix fills both the first and the third prefix. The other arguments come
            // directly from the load case and the project settings.
            sestraInputFile.CreateInputFile(SestraInputPrefixesFactory.CreatePrefixes(structurePrefix, sestraPrefix, structurePrefix),
                                            inputFileType,
                                            lc.DoDynamicAnalysis,
                                            lc.WindMergeData.TimeIncrement,
                                            lc.DoDynamicanalysisModelSuperPosition,
                                            lc.Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition,
                                            numberOfOfSuperElementPoints,
                                            lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor,
                                            lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor,
                                            lc.ConvertFormat);

            //also load gravity file if Include Selfweight is checked
            if (lc.Model.ProjectSettings.IncludeSelfWeight)
            {
                string gravityLoadFileSeed = sestraPrefix;
                // Regex.Replace swaps every "_L" anywhere in the string for "_S", so "case_L1.FEM"
                // becomes "case_S1.FEM". The result is passed on with the Sestra prefix as the
                // file seed.
                string sestraInputFileCopy = System.Text.RegularExpressions.Regex.Replace(lc.SestraInputFile, "_L" , "_S");
                GravityLoadsAppender.AddGravityLoads(lc.WorkingDirectory,
                                                     gravityLoadFileSeed,
                                                     sestraInputFileCopy,
                                                     lc.Model.ProjectSettings.Gravity,
                                                     1);
            }
        }
    }
}
