/*
 * Merges prescribed seismic accelerations and/or displacements into the load data of a load case.
 * `PreExecute` sets the status and checks the input data. `ExecuteTask` then decides from three
 * project settings and the quasi-static rule whether any seismic file applies, and checks which
 * file combinations are allowed and that the files exist. It unpacks zipped inputs into the
 * working directory, reads the prescribed node ids from the structure file, and can reject overlap
 * with interface displacement nodes. Finally it finds the L-file and wajac S-file number, builds a
 * `SeismicDataConfiguration` and runs either `SeismicMerger` or `SeismicDataGenerator`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger;
using MELVENIX.Sesam.Wind.NewDataMerger.Seismic;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

public class SeismicAccelerationMergeTask : SesamExecutableTask<SesamWindLoadcase>
{
    /// <summary>
    /// The logger is created from a fixed name rather than from the declaring type.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger("SeismicLoadsTask");
    /// <summary>
    /// These are fixed names for the file extracted from a zip in the working directory.
    /// Acceleration and displacement use different names, so both can be unpacked in the same run.
    /// </summary>
    private const string UnpackedSeismicAccelerationFile = "unpacked.quakeAcc";
    private const string UnpackedSeismicDisplacementFile = "unpacked.quakeDisp";
    /// <summary>
    /// This is used as the application name in version records, status text and every error report
    /// of this task.
    /// </summary>
    private const string ExplicitlyGivenApplicationName = "Seismic Merge";

    public SeismicAccelerationMergeTask()
    {
        Name = "Merge seismic data";
    }

    protected override void PreExecute(IScope scope, object context)
    {
        var lc = ExecutionFileHelper.GetLc(context);
        // Both the scope status and the combination status change only when the load case has a
        // `Combination`.
        SetJobStatus(lc, scope);

        CheckUpdateInputData(lc);
    }

    private static void SetJobStatus(SesamWindLoadcase lc, IScope scope)
    {
        if (lc.Combination != null)
        {
            scope.Status = "Processing in SeismicMerge";
            lc.Combination.JobStatus = "Processing in SeismicMerge";
        }
    }

    /// <summary>
    /// Perform Sesam.SeismicDataGenerator magic
    /// </summary>
    protected override void ExecuteTask(IScope scope, SesamWindLoadcase lc)
    {
        // Version and analysis step are written before the early returns, so they are recorded
        // even when no seismic data is merged. The end time at the bottom is written only on the
        // full path.
        WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, ExplicitlyGivenApplicationName);
        WriteSelectedAnalysisStepForTheRunToDisk(lc);

        // If none of the three seismic modes is enabled, the task returns without reading or
        // writing any seismic file.
        if (lc.Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes == false &&
            lc.Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode == false &&
            lc.Model.ProjectSettings.UseSeismicApplicationPerZLevel == false)
        {
            // No seismic data to add.

            return;
        }

        // Accelerations are ignored in a quasi-static plain run (no conversion format), so in that
        // case only a displacement file can supply seismic data.
        var seismicAccFilePath = CheckThatAccelerationsShallBeUsed(lc) ? lc.Combination.SeismicAccelerationInputFile : null;

        // This check runs after the acceleration filter. A quasi-static plain run that names only
        // an acceleration file therefore returns here too.
        if (string.IsNullOrEmpty(seismicAccFilePath) && string.IsNullOrEmpty(lc.Combination.SeismicDisplacementInputFile))
        {
            // No seismic data to add.

            return;
        }

        // For example, with one type for all nodes and both an acceleration file and a
        // displacement file named, this is an error. With a type per prescribed node, both files
        // may be given.
        if (lc.Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes &&
            string.IsNullOrEmpty(seismicAccFilePath) == false && string.IsNullOrEmpty(lc.Combination.SeismicDisplacementInputFile) == false)
        {
            LogAndThrowException("Cannot use both seismic accelerations and seismic displacements when the same values are to be used for all nodes.",
                lc.WorkingDirectory, ExplicitlyGivenApplicationName);
        }

        // Input names are relative to the project directory. A path stays null when its file is
        // not given, and `SeismicDataConfiguration` receives that null.
        var seismicAccelerationFilePath = string.IsNullOrEmpty(seismicAccFilePath) == false ? Path.Combine(lc.ProjectDirectory, seismicAccFilePath) : null;
        var seismicDisplacementFilePath = string.IsNullOrEmpty(lc.Combination.SeismicDisplacementInputFile) == false ? Path.Combine(lc.ProjectDirectory, lc.Combination.SeismicDisplacementInputFile) : null;

        if (string.IsNullOrEmpty(seismicAccFilePath) == false)
        {
            CheckThatFileExist(seismicAccelerationFilePath, lc.WorkingDirectory, ExplicitlyGivenApplicationName, "Accelerations");
        }
        if (string.IsNullOrEmpty(lc.Combination.SeismicDisplacementInputFile) == false)
        {
            CheckThatFileExist(Path.Combine(lc.ProjectDirectory, lc.Combination.SeismicDisplacementInputFile), lc.WorkingDirectory, ExplicitlyGivenApplicationName, "Displacements");
        }

        if (string.IsNullOrEmpty(seismicAccFilePath) == false)
        {
            // When the input is a zip, the returned path points to the extracted file in the
            // working directory instead of the project file.
            seismicAccelerationFilePath = UnzipSeismicFileIfTheFileIsZipped(lc, seismicAccelerationFilePath, UnpackedSeismicAccelerationFile, true);
        }
        if (string.IsNullOrEmpty(seismicDisplacementFilePath) == false)
        {
            seismicDisplacementFilePath = UnzipSeismicFileIfTheFileIsZipped(lc, seismicDisplacementFilePath, UnpackedSeismicDisplacementFile, false);
        }

        // Seismic loads go to the nodes the structure file marks with relevant boundary
        // conditions. Null or an empty result is reported as an error.
        var prescribedWindNodeIds = Nodes.GetIdsOfNodesWithRelevantBoundaryConditions(lc.StructureFilePath);

        if (prescribedWindNodeIds == null || prescribedWindNodeIds.Any() == false)
        {
            LogAndThrowException("There are no nodes with relevant boundary conditions.",
                lc.WorkingDirectory, ExplicitlyGivenApplicationName);
        }

        // The overlap check runs only for a displacement-controlled analysis that runs the merger
        // and uses a seismic type per prescribed node.
        if (lc.Model.ProjectSettings.DisplacementControlledAnalysis && lc.RunMerger && lc.Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode)
        {
            CheckThatSeismicDataIsNotAppliedToDisplacementNodes(lc, seismicAccelerationFilePath, seismicDisplacementFilePath);
        }

        string lFilePath = "";
        // In single-loads-file mode an existing L-file, found by the wind merge FEM file number,
        // is required. In multiple-file mode `lFilePath` stays empty.
        if (!lc.UseMultipleLoadsFiles)
        {
            var lFileToUpdate = FileNames.FindWaveLoadsFile(
                lc.StructureFilePath, lc.WindMergeData.FemFileNumber, lc.WorkingDirectory, false);
            if (string.IsNullOrEmpty(lFileToUpdate))
            {
                LogAndThrowException("The L-file  does not exist.", lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
            lFilePath = Path.Combine(lc.WorkingDirectory, lFileToUpdate);
        }

        var wajac_s_file_name = ExecutionFileHelper.FindWajacOutputSFile(lc.StructureFileName, lc.WorkingDirectory, false);
        var wajac_s_file_prefix_and_number = FileNames.GetSesamFilePrefixAndNumber(wajac_s_file_name, FileSymbol.StructureToBeConvertedToSuperelement, ".FEM");
        // `Item1` of the prefix-and-number tuple is what later goes into `WajacResultsPrefix`.
        var wajac_s_file_number = wajac_s_file_prefix_and_number.Item1;

        var windMergeFemFileNumber = lc.WindMergeData.FemFileNumber;
        // This gathers everything the merger needs. The three boolean settings tell the readers
        // whether the wind file carries node ids and whether the seismic file is keyed by node id
        // or by z-level.
        var seismicDataConfiguration = new SeismicDataConfiguration
        {
            LoadCaseProjectDirectory = lc.ProjectDirectory,
            SeismicAccelerationDataFile = seismicAccelerationFilePath,
            SeismicDisplacementDataFile = seismicDisplacementFilePath,
            InternalNodeNumbersToApplySeismicLoadsTo = prescribedWindNodeIds,
            Increment = lc.SeismicAccelerationMergeData.TimeIncrement,
            LFileToUpdate = lFilePath,
            LoadCaseWorkingDirectory = lc.WorkingDirectory,
            WindMergeInternalNumberOfNodeWhereWindForcesShallBeApplied = lc.WindMergeData.InterfaceNodeInternalNodeNumber,
            WindMergeFilePrefix = lc.WindMergeData.FilePrefix,
            StructureFilePath = lc.StructureFilePath,
            WindMergeFemFileNumber = windMergeFemFileNumber,
            NodeIdsInWindFile = lc.Model.ProjectSettings.UseWindMultipleLoadPoints,
            NodeIdsInSeismicFile = lc.Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode,
            ZLevelsInInSeismicFile = lc.Model.ProjectSettings.UseSeismicApplicationPerZLevel,
            SimulationLength = lc.WajacContext.SeastateSimlength,
            IsSuperelementConversion = lc.RunConversionToBHawC,
            WajacResultsPrefix = wajac_s_file_number,
        };

        Log.Info(FormattableString.Invariant($"Starting Seismic Loads Generation - WorkingDirectory: {seismicDataConfiguration.LoadCaseWorkingDirectory}"));

        SeismicOperatorBase seismicMerger;
        // A single loads file is updated in place by `SeismicMerger`, while multiple loads files
        // are handled by `SeismicDataGenerator`. Both share the `Execute` contract.
        if (lc.UseMultipleLoadsFiles == false)
        {
            seismicMerger = new SeismicMerger(seismicDataConfiguration);
        }
        else
        {
            seismicMerger = new SeismicDataGenerator(seismicDataConfiguration);
        }

        // The merger reports failure as a false flag plus a message instead of an exception, and
        // that message is passed on to `LogAndThrowException`.
        var (successful, message) = seismicMerger.Execute();

        if (successful == false)
            LogAndThrowException(message, lc.WorkingDirectory, ExplicitlyGivenApplicationName);

        // Progress is set to complete only after a successful merge.
        scope.Progress = 1.0;
        scope.Status = ExplicitlyGivenApplicationName + " completed";
        scope.Update();

        WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, ExplicitlyGivenApplicationName);
    }

    private static string UnzipSeismicFileIfTheFileIsZipped(SesamWindLoadcase lc, string interfaceFilePath, string unpackedFileName, bool isAcceleration)
    {
        // Only a `.zip` extension, compared case-insensitively, triggers unpacking. Any other path
        // is returned unchanged.
        if (Path.GetExtension(interfaceFilePath)?.ToLowerInvariant() == ".zip")
        {
            // unpack seismic file to the working directory
            var interfaceFileName = (string)null;
            try
            {
                // The helper unpacks into the working folder under the fixed `unpackedFileName`
                // and sets `interfaceFileName` through the `ref` argument. It returns the path of
                // the unpacked file.
                interfaceFilePath = MELVENIX.Sesam.Wind.NewDataMerger.Helpers.UnzipIfTheFileIsZippedAndCopyItToTheWorkingFolder(lc.WorkingDirectory, interfaceFilePath, unpackedFileName, ref interfaceFileName);

                // A null or empty entry name is taken to mean the archive held no file.
                if (string.IsNullOrEmpty(interfaceFileName))
                {
                    throw new WindDataException("The zip-file is empty");
                }
            }
            catch (Exception e)
            {
                // A `WindDataException` is reported by its message alone; any other exception is
                // reported with its full `ToString` text, including the stack trace.
                LogAndThrowException(e.GetType() == typeof(WindDataException) ? e.Message : e.ToString(),
                    lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }

            if (isAcceleration)
            {
                // The entry's extension is compared exactly, so the entry name must end in
                // ".quakeAcc" with this casing.
                if (Path.GetExtension(interfaceFileName) != ".quakeAcc")
                    LogAndThrowException("The zip-file must contain a Seismic acceleration file with extension .quakeAcc",
                        lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
            else
            {
                if (Path.GetExtension(interfaceFileName) != ".quakeDisp")
                    LogAndThrowException("The zip-file must contain a Seismic displacement file with extension .quakeDisp",
                        lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }

            // The unpacked file is copied back to the entry's own name in the same directory and
            // the fixed-name copy is deleted. For example, unpacked.quakeAcc becomes site.quakeAcc
            // if the archive held site.quakeAcc, and that path is returned.
            var tmpInterfaceFilePath = Path.Combine(Path.GetDirectoryName(interfaceFilePath), interfaceFileName);
            File.Copy(interfaceFilePath, tmpInterfaceFilePath, true);
            TryDelete.File(interfaceFilePath);

            interfaceFilePath = tmpInterfaceFilePath;
        }

        return interfaceFilePath;
    }

    private static void CheckThatFileExist(string seismicFilePath, string workingDirectory, string application, string fileTypeText)
    {
        if (File.Exists(seismicFilePath) == false)
        {
            LogAndThrowException("The Prescribed Seismic " + fileTypeText + " file " + "\"" + seismicFilePath + "\"" + " does not exist.",
                workingDirectory, application);
        }
    }

    /// <summary>
    /// For example, a quasi-static run with `ConvertFormat` `None` returns false, so its
    /// acceleration file is ignored, while a dynamic run returns true whatever the format.
    /// </summary>
    private static bool CheckThatAccelerationsShallBeUsed(SesamWindLoadcase loadCase)
    {
        // Accelerations are used in every non-quasi-static run, and in quasi-static runs only with
        // a conversion format.
        return loadCase.DoQuasiStaticAnalysis() == false ||
                loadCase.ConvertFormat != SuperelementFormatType.None;
    }

    /// <summary>
    /// Reads the node ids that the interface displacement file addresses and the node ids in each
    /// seismic file, and reports an error if any wind node also receives seismic data.
    /// </summary>
    private static void CheckThatSeismicDataIsNotAppliedToDisplacementNodes(SesamWindLoadcase lc, string seismicAccFilePath, string seismicDisplFilePath)
    {
        var wind_interfaceNodeId = lc.WindMergeData.InterfaceNodeInternalNodeNumber;
        var isMultipleWindPoints = lc.Model.ProjectSettings.UseWindMultipleLoadPoints;
        var interfaceDisplacementFile = lc.Combination.InterfaceDisplacementFile;

        //if windFIle is zip, then extract it.
        if (string.IsNullOrEmpty(interfaceDisplacementFile) == false)
        {
            if (Path.GetExtension(interfaceDisplacementFile)?.ToLowerInvariant() == ".zip")
            {
                // The file name is used exactly as written here, and the unzip is skipped when
                // that file already exists.
                var unzipedInterfaceFilePath = Path.Combine(lc.WorkingDirectory, "upacked.interface");
                if (File.Exists(unzipedInterfaceFilePath) == false)
                {
                    interfaceDisplacementFile = WindMergeTask.UnzipInterfaceFileIfTheFileIsZipped(lc, interfaceDisplacementFile);
                }
                else
                {
                    // WindMergeTask.UnzipInterfaceFileIfTheFileIsZipped(lc, interfaceDisplacementFile) has been executed by WindMergeTask
                    // and the results are saved to the unzipedInterfaceFilePath file.
                    // We set the interfaceDisplacementFile to unzipedInterfaceFilePath to avoid double unzipping.
                    interfaceDisplacementFile = unzipedInterfaceFilePath;
                }
            }
        }

        var useDifferentSeismicTypePerPrescribedNode = lc.Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode;

        //Checking wind file for nodes
        var errors = new List<LoadsValidationError>();
        // Only the dictionary keys, the node ids, are used. Read problems are collected in
        // `errors` rather than raised, so all three reads can finish first.
        var wind_nodeIds = WindDataReader.ReadAndGroupCardsByNodeId(wind_interfaceNodeId, 1,
            interfaceDisplacementFile, isMultipleWindPoints, true, errors).Keys.ToList();

        // Node ids are read only from the given files; no structure file or z-levels are involved
        // in this check.
        var se_settings = new SeismicDataConfiguration()
        {
            StructureFilePath = null,
            SeismicAccelerationDataFile = seismicAccFilePath,
            SeismicDisplacementDataFile = seismicDisplFilePath,
            NodeIdsInSeismicFile = useDifferentSeismicTypePerPrescribedNode,
            ZLevelsInInSeismicFile = false
        };

        // Each file is read only when its path is set. The calls differ only in the first boolean,
        // true for the acceleration read and false for the displacement read.
        var seismicNodesAcc = string.IsNullOrEmpty(seismicAccFilePath) == false ? SeismicDataReader.ReadAndGroupCardsByNodeOrZLevelId(se_settings, true, false, errors) : null;
        var seismicNodesAtViaDisp = string.IsNullOrEmpty(seismicDisplFilePath) == false ? SeismicDataReader.ReadAndGroupCardsByNodeOrZLevelId(se_settings, false, false, errors) : null;

        // Error handling
        if (errors.Any())
        {
            // Errors from the wind read and both seismic reads are combined into one message.
            LogAndThrowException($"{LoadsValidationError.CreateErrorMessage(errors)}", lc.WorkingDirectory, ExplicitlyGivenApplicationName);
        }

        // Check that no seismic data is applied to nodes with displacements
        foreach (var nodeWithDisplacement in wind_nodeIds)
        {
            // For example, wind nodes {5, 12} and acceleration keys {12} fail on node 12. The
            // message wording depends on whether multiple wind load points are used.
            if (seismicNodesAcc != null && seismicNodesAcc.ContainsKey(nodeWithDisplacement))
            {
                LogAndThrowException(isMultipleWindPoints ? "Seismic accelerations cannot be applied to the same nodes as specified in the Interface Displacement file." :
                    "Seismic accelerations cannot be applied to the same node as specified for Interface Displacement.", lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }

            if (seismicNodesAtViaDisp != null && seismicNodesAtViaDisp.ContainsKey(nodeWithDisplacement))
            {
                LogAndThrowException(isMultipleWindPoints ? "Seismic displacements cannot be applied to the same nodes as specified in the Interface Displacement file."
                    : "Seismic displacements cannot be applied to the same node as specified for Interface Displacement.", lc.WorkingDirectory, ExplicitlyGivenApplicationName);
            }
        }
    }
}
