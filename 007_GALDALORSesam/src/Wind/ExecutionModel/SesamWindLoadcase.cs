using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

/// <summary>
/// Settings for one load case: paths, workflow switches and per-step contexts. Derived path and
/// flag properties are marked XmlIgnore, so XML serialization keeps only the inputs they are built
/// from.
/// </summary>
public class SesamWindLoadcase : SesamWindExecutableContext
{
    #region Fields and Properties



    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    public static class LoadCaseVariables
    {
        /// <summary>
        /// These are const, so callers compile the values in. Changing a value means rebuilding
        /// every assembly that uses it.
        /// </summary>
        public const string FatigueAnalysisStartTime = "#FATIGUESTART#";
        public const string FatigueAnalysisEndTime = "#FATIGUEEND#";
    }

    #endregion

    #region Constructors 
    /// <summary>
    /// Only the Wajac, wind-merge and clean-up contexts get instances here. BladedToSin,
    /// BHawCAndVtsToInterface, SeismicAccelerationMerge and SesamCoreInput stay null until
    /// assigned.
    /// </summary>
    public SesamWindLoadcase()
    {
        WajacContext = new WajacExecutionContext();
        WindMergeData = new WindMergeContext();
        CleanUpData = new CleanUpContext(); //default CleanUpData

        FrameworkJournalFile = "Framework_const.jnl";
        WajacInpAppendixFile = "WAJAC.INP";
    }
    #endregion

    #region Public Properties


    public string CloudSourceFolder { get; set; }

    public SesamWindExtensionSetUp Model { get; set; }
    public SesamWindExtensionSetUpWaveWindCombination Combination { get; set; }

    public bool CreateWaveHeightFileLoadCase { get; set; }

    public bool RunCalmSeaGravityBHawCLoadCase { get; set; }
    public bool RunConversionToBHawC { get; set; }
    public bool RunBHawCEigenvalueLoadCase { get; set; }
    public bool RunWajac { get; set; }
    public bool RunMerger { get; set; }
    public bool RunSeismicAccelerationMerger { get; set; }
    public bool RunFloatingWasimSetup { get; set; }
    public bool RunFloatingWasimSolve { get; set; }
    public bool RunFloatingWasimSnapshots { get; set; }
    public bool RunFloatingWasimStru { get; set; }
    /// <summary>
    /// No setter, so assigning a non-null SesamCoreInput is the only way to switch this step on.
    /// </summary>
    public bool RunSesamCore => SesamCoreInput != null;
    public bool RunBladedToSinConverter { get; set; }
    public bool RunVtsToInterfaceConverter { get; set; }
    public bool RunBHawCToInterfaceConverter { get; set; }
    public bool RunSestra { get; set; }
    public bool RunGensod { get; set; }
    public bool RunSplice { get; set; }
    public bool RunPileSoil { get; set; }
    [Obsolete("Use RunPostProcessing instead.")]
    public bool RunFramework { get; set ; }

    /// <summary>
    /// Read-only alias of the obsolete RunFramework. RunFramework still holds the value and is the
    /// member that gets serialized.
    /// </summary>
    public bool RunPostProcessing
    {
        get
        {
            return RunFramework;
        }
    }

    public bool RunCleanUp { get; set; }
    public bool RunUlsStaticLoadCase { get; set; }
    public bool DoStressStiffening { get; set; }

    #endregion

    #region Experimental workflow settings

    /// <summary>
    /// Tells execution to run this load case using experimental dynamic workflow
    /// </summary>
    public bool DoDynamicAnalysis => Model?.ProjectSettings?.DoDynamicAnalysis ?? false;

    /// <summary>
    /// Tells execution to run this load case using experimental dynamic workflow
    /// </summary>
    public bool DoDynamicanalysisModelSuperPosition => Model?.ProjectSettings?.DoDynamicAnalysisModalSuperposition ?? false;

    /// <summary>
    /// Should execute the workflow as normal without changes
    /// </summary>
    /// <returns>False if script should run a workflow not considered normal</returns>
    public bool DoQuasiStaticAnalysis()
    {
        // Unlike the two properties above, this has no null guards and throws when Model or
        // ProjectSettings is null.
        return !Model.ProjectSettings.DoDynamicAnalysis &&
               !Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
    }
    #endregion

    #region Structure, file and paths properties

    /// <summary>
    /// Get path to structure file, from project directory and relative structure file-part. Do not set value directly, but use relative file-path instead.
    /// </summary>
    [XmlIgnore]
    public string StructureFilePath
    {
        get
        {
            // Returns an empty string rather than null when either part is missing. If
            // RelativeStructureFilePath is rooted, Path.Combine returns it unchanged and ignores
            // ProjectDirectory.
            if (string.IsNullOrEmpty(ProjectDirectory) || string.IsNullOrEmpty(RelativeStructureFilePath)) return string.Empty;
            return Path.Combine(ProjectDirectory, RelativeStructureFilePath);
        }
    }

    /// <summary>
    /// Empty when StructureFilePath is empty, because Path.GetFileName("") returns "".
    /// </summary>
    [XmlIgnore]
    public string StructureFileName => Path.GetFileName(StructureFilePath);

    /// <summary>
    /// Get path to structure file in working directory
    /// </summary>
    [XmlIgnore]
    public string StructureFileNameInWorkingFolderFullPath
    {
        get
        {
            // Only the file name is kept: structure "C:\proj\model\T1.FEM" with working folder
            // "C:\work\LC1" gives "C:\work\LC1\T1.FEM".
            if (string.IsNullOrEmpty(WorkingDirectory) || string.IsNullOrEmpty(StructureFileName)) return string.Empty;
            return Path.Combine(WorkingDirectory, StructureFileName);
        }
    }

    #endregion

    #region Wind file names 

    /// <summary>
    /// The prefix used for scratch data is usually the same as the load case id, but this is not a rule
    /// </summary>
    [XmlIgnore]
    public string WindDataFilePrefix
    {
        get
        {
            // Null, not empty, when merge data is missing, so an empty FilePrefix counts as unset.
            if (WindMergeData == null)
                return null;
            if (string.IsNullOrEmpty(WindMergeData.FilePrefix))
                return null;
            return WindMergeData.FilePrefix;
        }
    }

    #endregion

    [XmlIgnore]
    public string RootPrefix
    {
        get
        {
            // Empty when there is no structure file. Otherwise the prefix comes from the file name
            // alone.
            if (string.IsNullOrEmpty(StructureFilePath)) return string.Empty;
            return FileNames.GetStructureFilePrefix(Path.GetFileName(StructureFilePath));
        }
    }

    [XmlIgnore]
    public bool IncludeSeismicAccelerations
    {
        get
        {
            // Both the merger switch and a non-blank file name are required; a whitespace-only
            // name counts as absent. The same rule applies to displacements below.
            if (RunSeismicAccelerationMerger)
                return !string.IsNullOrWhiteSpace(Combination?.SeismicAccelerationInputFile);
            return false;
        }
    }

    [XmlIgnore]
    public bool IncludeSeismicDisplacements
    {
        get
        {
            if (RunSeismicAccelerationMerger)
                return !string.IsNullOrWhiteSpace(Combination?.SeismicDisplacementInputFile);
            return false;
        }
    }

    [XmlIgnore]
    public bool IncludeGravityLoads
    {
        get
        {
            // Gravity is applied only with self-weight on and a format other than BHawC, Bladed or
            // Interface. A null Model or ProjectSettings gives false.
            return (Model?.ProjectSettings?.IncludeSelfWeight ?? false) &&
                   ConvertFormat is not (SuperelementFormatType.BHawC or SuperelementFormatType.Bladed or SuperelementFormatType.Interface);
        }
    }

    [XmlIgnore]
    public bool UseMultipleLoadsFiles { get; set; }

    [Obsolete("Becomes irrelevant/confusing in multiple-loads-files scenario, where there are multiple load files for sestra.")]
    public string SestraInputFile { get; set; }

    public string FrameworkJournalFile { get; set; }

    public string WajacInpAppendixFile { get; set; }

    public WajacExecutionContext WajacContext { get; set; }

    public int StressStiffeningLoadCaseNumber { get; set; }

    public BladedToSinExecutionContext BladedToSinContext { get; set; }

    public BHawCAndVtsToInterfaceExecutionContext BHawCAndVtsToInterfaceContext { get; set; }

    public WindMergeContext WindMergeData { get; set; }

    public SeismicAccelerationMergeContext SeismicAccelerationMergeData { get; set; }

    /// <summary>
    /// Handle SesamCore input
    /// </summary>
    public SesamCoreContext SesamCoreInput { get; set; }

    public CleanUpContext CleanUpData { get; set; }

    public string FatigueAnalysisId { get; set; }

    /// <summary>
    /// Unique id of this load case for identification in analysis log, cloud and other places where unique id is needed.
    /// </summary>
    public string UniqueId { get; set; }

    public string ProjectDirectory { get; set; }

    /// <summary>
    /// Relative path of structure file, relative to project directory.
    /// </summary>
    public string RelativeStructureFilePath { get; set; }

    [Obsolete("Used to be the same as Model.ProjectProperties.IncludeSelfWeight - use IncludeGravityLoads instead.")]
    public bool IncludeSelfWeight { get; set; }

    public bool KeepLocalFiles { get; set; }

    public double Gravity { get; set; }

    public int RowNumber { get; set; }

    /// <summary>
    /// Superelement format format this load case should use in sestra. If set to None, execution should try to locate a superelement file to base gravity and buoyancy load on.
    /// </summary>
    public SuperelementFormatType ConvertFormat { get; set; }

    /// <summary>
    /// Result sets defined in structure analysis.
    /// </summary>
    public string ResultSetsTableUri { get; set; }


    /// <summary>
    /// The table of structural partitions from the loadcase (structure analysis)
    /// </summary>
    public string StructuralPartitionsTableUri { get; set; }

    /// <summary>
    /// Should save changes to BNBCD file for superelement, like marine growth thickness
    /// </summary>
    public bool UpdateBnbcdForSuperElement { get; set; }

    [Obsolete("Not used, but must stay for compability reasons")]
    public int NumberOfEigenvaluesUsedForModalSuperPosition { get; set; }

    /// <summary>
    /// Hackathon property, do not use.
    /// </summary>
    [Obsolete("Hackathon property, do not use.")]
    public bool RunDtBladed { get; set; }

    /// <summary>
    /// Height which should be applied when creating interface point force load case. Should be set to crests elevation.
    /// </summary>
    public double InterfacePointHeight { get; set; }

    /// <summary>
    /// Additional framework journal files that should also be executed. Now, since the support for additional frawework files
    /// have been removed, this list will contain just the main journal file after postprocessing has been invoked
    /// </summary>
    public List<string> FrameworkReferredJournalFiles { get; set; }

    /// <summary>
    /// Add a load case to the marine growth thickness to include marine growth mass and stiffness in the analysis
    /// </summary>
    public bool AddMarineGrowthWeightLoadCase { get; set; }

    /// <summary>
    /// Add marine growth weight load case has been set by Static Load Case SESTRA Task
    /// </summary>
    public bool AddMarineGrowthWeightLoadCaseWasSetByStaticLoadCaseSestraTask { get; set; }

    #region Get and wof

    /// <summary>
    /// Time corresponding to the first value in the wave height time series
    /// </summary>
    public double GetFirstPointInTimeForWaveSimulation()
    {
        // Floating structures start the series one step in, e.g. TimeStep 0.05 gives 0.05. All
        // others start at 0. Throws when Model is null.
        return (Model.ProjectSettings.StructureType == StructureType.Floating) ? Model.ProjectSettings.TimeStep : 0d;
    }

    public double GetSimulationLength()
    {
        // Throws when Combination is null.
        return Combination.GetSimulationLength(Model.ProjectSettings);
    }

    public bool RunWillNotUseDirectResultInputFile()
    {
        // This and RunWillUseDirectResultInputFile are separate checks, not negations of each
        // other. A combination with a direct result file under FrameworkOnly makes both true.
        return (Combination != null && Combination.HasNoDirectResultInputFile()) ||
               Model?.ProjectSettings?.WorkflowType == WorkflowType.SuperelementSequential;
    }

    public bool RunWillUseDirectResultInputFile()
    {
        return (Combination != null && Combination.HasDirectResultInputFile()) ||
               Model?.ProjectSettings?.WorkflowType is WorkflowType.IntegratedDirectResults or WorkflowType.IntegratedDirectResults;
    }

    #endregion

    /// <summary>
    /// Stops at the first failure and logs one error. Only ProjectDirectory must exist on disk;
    /// WorkingDirectory only has to be non-empty, and the structure file is not checked.
    /// </summary>
    public bool Validate()
    {
        if (string.IsNullOrEmpty(ProjectDirectory))
        {
            Log.Error("Project directory not set");
            return false;
        }
        if (!Directory.Exists(ProjectDirectory))
        {
            Log.Error($"Project directory {ProjectDirectory} does not exist");
            return false;
        }
        if (string.IsNullOrEmpty(WorkingDirectory))
        {
            Log.Error("Working directory not set");
            return false;
        }
        return true;
    }
}
