using SesamWindModel;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace SesamWindModel;


#pragma warning disable 1591

[Serializable]
[GeneratedCode("xsd", "4.8.3928.0")]
[DesignerCategory("code")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true)]
public class SesamWindExtensionSetUpProjectSettings : INotifyPropertyChanged
{

    private string projectNameAnnotationField;

    private string projectPositionAnnotationField;

    private string projectAdditionalAnnotationField;

    private string eMailAddressField;

    private bool eMailNotificationField;

    private string structureFileField;

    private int loadCaseNumberField;

    private bool shallDoStressStiffeningField;

    private int stressStiffeningLoadCaseNumberField;

    private bool doDynamicAnalysisField;

    private bool doDynamicAnalysisModalSuperpositionField;

    private int numberOfEigenvaluesUsedForModalSuperPositionField;

    private bool includeSelfWeightField;

    private double gravityField;

    private double belowMudField;

    private double depthField;

    private double seastatsSimulationLengthField;

    private double smallestWavePeriodField;

    private double timeStepField;

    private double timeIncrementField;

    private double outputPostProcessingTimeIncrementField;

    private double superelementOutputTimeStepField;

    private bool useSuperelementOutputTimeStepField;

    private bool useWindForceNodeNumberAndNotCoordinatesField;

    private int windForceNodeField;

    private string windForceNodeCoordinatesField;

    private bool includeRampUpTimeField;

    private double rampUpTimeField;

    private int rampingTypeField;

    private double accumulationTimeField;

    private bool runSpliceField;

    private int numberOfAdditionalSeaStateFilesField;

    private string probabilityModeField;

    private bool sumProbabilitiesForSelectedOnlyField;

    private string lastCloudWorkspaceNameField;

    private double rayleighDampingStiffnessMatrixFactorField;

    private double rayleighDampingMassMatrixFactorField;

    private bool calculateDampingForSuperelementField;

    private double windTurbineMassField;

    private double turbineBendingMomentField;

    private string bladedPjFileField;

    private string wasimSsgFileField;

    private string wasimMassInputFileField;

    private bool wasimUseStructureModelFileField;

    private bool separateMorisonModelFileField;

    private string morisonModelFileField;

    private bool wasimSolveSimaUseWaveElevationFileField;

    private bool wasimSolveSimaUseWaveComponentsElevationFileField;

    private bool sesamCoreRunScreeningCheckField;

    private bool sesamCoreRunHotSpotCheckField;

    private string sesamCoreInputField;

    private string sesamCoreCapacityModelFileField;

    private string sesamCoreHotSpotModelFileField;

    private string sesamCoreScreeningModelFileField;

    private string sesamCoreScorePathField;

    private string sesamCorePostProcessedElementsField;

    private string sesamCorePostProcessedSetsField;

    private SesamWindExtensionSetUpProjectSettingsResponseReconstruction responseReconstructionField;

    private bool useWindNodeNumberField;

    private bool sesamCoreExtraCmdLineArgsEnabledField;

    private string sesamCoreExtraCmdLineArgsField;

    private bool saveDisplacementsToFileField;

    private bool useWindNodeCoordinatesField;

    private bool useWindMultipleLoadPointsField;

    private int numberOfInternalModesForSuperelementField;

    private bool useSimulationLengthGlobalField;

    private bool useSimulationLengthPerLoadCaseField;

    private int numberOfAdditionalFrameworkFilesField;

    private bool codeCheckWithSesamCoreField;

    private int numberOfAdditionalSesamCoreFilesField;

    private InputFileSpecification[] sesamCoreFilesField;

    private string waveElevationsFileMainWaveField;

    private string[] waveElevationsFileAdditionalWavesField;

    private string waveSpectraFileMainWaveField;

    private string[] waveSpectraFileAdditionalWavesField;

    private double? maximumFrequencyField;

    private InputFileSpecification[] frameworkFilesField;

    private StructureType structureTypeField;

    private WorkflowType workflowTypeField;

    private CoupledAnalysisType coupledAnalysisTypeField;

    private WorkspaceType workspaceTypeField;

    private SesamWindExtensionSetUpProjectSettingsAnalysisMethod analysisMethodField;

    private bool useSameSeismicTypeForAllPrescribedNodesField;

    private bool useDifferentSeismicTypePerPrescribedNodeField;

    private bool useSeismicApplicationPerZLevelField;

    private bool forceControlledAnalysisField;

    private bool displacementControlledAnalysisField;

    private bool useStaticEquilibriumField;

    private BuoyancyAndMarineGrowthType buoyancyAndMarineGrowthField;

    public SesamWindExtensionSetUpProjectSettings()
    {
        this.structureTypeField = StructureType.Fixed;
        this.workflowTypeField = WorkflowType.Undefined;
        this.coupledAnalysisTypeField = CoupledAnalysisType.Undefined;
        this.workspaceTypeField = WorkspaceType.Default;
        this.buoyancyAndMarineGrowthField = BuoyancyAndMarineGrowthType.InstantaneousSurfaceElevation;
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProjectNameAnnotation
    {
        get
        {
            return this.projectNameAnnotationField;
        }
        set
        {
            this.projectNameAnnotationField = value;
            this.RaisePropertyChanged("ProjectNameAnnotation");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProjectPositionAnnotation
    {
        get
        {
            return this.projectPositionAnnotationField;
        }
        set
        {
            this.projectPositionAnnotationField = value;
            this.RaisePropertyChanged("ProjectPositionAnnotation");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProjectAdditionalAnnotation
    {
        get
        {
            return this.projectAdditionalAnnotationField;
        }
        set
        {
            this.projectAdditionalAnnotationField = value;
            this.RaisePropertyChanged("ProjectAdditionalAnnotation");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EMailAddress
    {
        get
        {
            return this.eMailAddressField;
        }
        set
        {
            this.eMailAddressField = value;
            this.RaisePropertyChanged("EMailAddress");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EMailNotification
    {
        get
        {
            return this.eMailNotificationField;
        }
        set
        {
            this.eMailNotificationField = value;
            this.RaisePropertyChanged("EMailNotification");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string StructureFile
    {
        get
        {
            return this.structureFileField;
        }
        set
        {
            this.structureFileField = value;
            this.RaisePropertyChanged("StructureFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int LoadCaseNumber
    {
        get
        {
            return this.loadCaseNumberField;
        }
        set
        {
            this.loadCaseNumberField = value;
            this.RaisePropertyChanged("LoadCaseNumber");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool ShallDoStressStiffening
    {
        get
        {
            return this.shallDoStressStiffeningField;
        }
        set
        {
            this.shallDoStressStiffeningField = value;
            this.RaisePropertyChanged("ShallDoStressStiffening");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int StressStiffeningLoadCaseNumber
    {
        get
        {
            return this.stressStiffeningLoadCaseNumberField;
        }
        set
        {
            this.stressStiffeningLoadCaseNumberField = value;
            this.RaisePropertyChanged("StressStiffeningLoadCaseNumber");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DoDynamicAnalysis
    {
        get
        {
            return this.doDynamicAnalysisField;
        }
        set
        {
            this.doDynamicAnalysisField = value;
            this.RaisePropertyChanged("DoDynamicAnalysis");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DoDynamicAnalysisModalSuperposition
    {
        get
        {
            return this.doDynamicAnalysisModalSuperpositionField;
        }
        set
        {
            this.doDynamicAnalysisModalSuperpositionField = value;
            this.RaisePropertyChanged("DoDynamicAnalysisModalSuperposition");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int NumberOfEigenvaluesUsedForModalSuperPosition
    {
        get
        {
            return this.numberOfEigenvaluesUsedForModalSuperPositionField;
        }
        set
        {
            this.numberOfEigenvaluesUsedForModalSuperPositionField = value;
            this.RaisePropertyChanged("NumberOfEigenvaluesUsedForModalSuperPosition");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool IncludeSelfWeight
    {
        get
        {
            return this.includeSelfWeightField;
        }
        set
        {
            this.includeSelfWeightField = value;
            this.RaisePropertyChanged("IncludeSelfWeight");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Gravity
    {
        get
        {
            return this.gravityField;
        }
        set
        {
            this.gravityField = value;
            this.RaisePropertyChanged("Gravity");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double BelowMud
    {
        get
        {
            return this.belowMudField;
        }
        set
        {
            this.belowMudField = value;
            this.RaisePropertyChanged("BelowMud");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Depth
    {
        get
        {
            return this.depthField;
        }
        set
        {
            this.depthField = value;
            this.RaisePropertyChanged("Depth");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double SeastatsSimulationLength
    {
        get
        {
            return this.seastatsSimulationLengthField;
        }
        set
        {
            this.seastatsSimulationLengthField = value;
            this.RaisePropertyChanged("SeastatsSimulationLength");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double SmallestWavePeriod
    {
        get
        {
            return this.smallestWavePeriodField;
        }
        set
        {
            this.smallestWavePeriodField = value;
            this.RaisePropertyChanged("SmallestWavePeriod");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double TimeStep
    {
        get
        {
            return this.timeStepField;
        }
        set
        {
            this.timeStepField = value;
            this.RaisePropertyChanged("TimeStep");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double TimeIncrement
    {
        get
        {
            return this.timeIncrementField;
        }
        set
        {
            this.timeIncrementField = value;
            this.RaisePropertyChanged("TimeIncrement");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double OutputPostProcessingTimeIncrement
    {
        get
        {
            return this.outputPostProcessingTimeIncrementField;
        }
        set
        {
            this.outputPostProcessingTimeIncrementField = value;
            this.RaisePropertyChanged("OutputPostProcessingTimeIncrement");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double SuperelementOutputTimeStep
    {
        get
        {
            return this.superelementOutputTimeStepField;
        }
        set
        {
            this.superelementOutputTimeStepField = value;
            this.RaisePropertyChanged("SuperelementOutputTimeStep");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseSuperelementOutputTimeStep
    {
        get
        {
            return this.useSuperelementOutputTimeStepField;
        }
        set
        {
            this.useSuperelementOutputTimeStepField = value;
            this.RaisePropertyChanged("UseSuperelementOutputTimeStep");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseWindForceNodeNumberAndNotCoordinates
    {
        get
        {
            return this.useWindForceNodeNumberAndNotCoordinatesField;
        }
        set
        {
            this.useWindForceNodeNumberAndNotCoordinatesField = value;
            this.RaisePropertyChanged("UseWindForceNodeNumberAndNotCoordinates");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int WindForceNode
    {
        get
        {
            return this.windForceNodeField;
        }
        set
        {
            this.windForceNodeField = value;
            this.RaisePropertyChanged("WindForceNode");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WindForceNodeCoordinates
    {
        get
        {
            return this.windForceNodeCoordinatesField;
        }
        set
        {
            this.windForceNodeCoordinatesField = value;
            this.RaisePropertyChanged("WindForceNodeCoordinates");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool IncludeRampUpTime
    {
        get
        {
            return this.includeRampUpTimeField;
        }
        set
        {
            this.includeRampUpTimeField = value;
            this.RaisePropertyChanged("IncludeRampUpTime");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double RampUpTime
    {
        get
        {
            return this.rampUpTimeField;
        }
        set
        {
            this.rampUpTimeField = value;
            this.RaisePropertyChanged("RampUpTime");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int RampingType
    {
        get
        {
            return this.rampingTypeField;
        }
        set
        {
            this.rampingTypeField = value;
            this.RaisePropertyChanged("RampingType");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double AccumulationTime
    {
        get
        {
            return this.accumulationTimeField;
        }
        set
        {
            this.accumulationTimeField = value;
            this.RaisePropertyChanged("AccumulationTime");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool RunSplice
    {
        get
        {
            return this.runSpliceField;
        }
        set
        {
            this.runSpliceField = value;
            this.RaisePropertyChanged("RunSplice");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int NumberOfAdditionalSeaStateFiles
    {
        get
        {
            return this.numberOfAdditionalSeaStateFilesField;
        }
        set
        {
            this.numberOfAdditionalSeaStateFilesField = value;
            this.RaisePropertyChanged("NumberOfAdditionalSeaStateFiles");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ProbabilityMode
    {
        get
        {
            return this.probabilityModeField;
        }
        set
        {
            this.probabilityModeField = value;
            this.RaisePropertyChanged("ProbabilityMode");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SumProbabilitiesForSelectedOnly
    {
        get
        {
            return this.sumProbabilitiesForSelectedOnlyField;
        }
        set
        {
            this.sumProbabilitiesForSelectedOnlyField = value;
            this.RaisePropertyChanged("SumProbabilitiesForSelectedOnly");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string LastCloudWorkspaceName
    {
        get
        {
            return this.lastCloudWorkspaceNameField;
        }
        set
        {
            this.lastCloudWorkspaceNameField = value;
            this.RaisePropertyChanged("LastCloudWorkspaceName");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double RayleighDampingStiffnessMatrixFactor
    {
        get
        {
            return this.rayleighDampingStiffnessMatrixFactorField;
        }
        set
        {
            this.rayleighDampingStiffnessMatrixFactorField = value;
            this.RaisePropertyChanged("RayleighDampingStiffnessMatrixFactor");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double RayleighDampingMassMatrixFactor
    {
        get
        {
            return this.rayleighDampingMassMatrixFactorField;
        }
        set
        {
            this.rayleighDampingMassMatrixFactorField = value;
            this.RaisePropertyChanged("RayleighDampingMassMatrixFactor");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool CalculateDampingForSuperelement
    {
        get
        {
            return this.calculateDampingForSuperelementField;
        }
        set
        {
            this.calculateDampingForSuperelementField = value;
            this.RaisePropertyChanged("CalculateDampingForSuperelement");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WindTurbineMass
    {
        get
        {
            return this.windTurbineMassField;
        }
        set
        {
            this.windTurbineMassField = value;
            this.RaisePropertyChanged("WindTurbineMass");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double TurbineBendingMoment
    {
        get
        {
            return this.turbineBendingMomentField;
        }
        set
        {
            this.turbineBendingMomentField = value;
            this.RaisePropertyChanged("TurbineBendingMoment");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string BladedPjFile
    {
        get
        {
            return this.bladedPjFileField;
        }
        set
        {
            this.bladedPjFileField = value;
            this.RaisePropertyChanged("BladedPjFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WasimSsgFile
    {
        get
        {
            return this.wasimSsgFileField;
        }
        set
        {
            this.wasimSsgFileField = value;
            this.RaisePropertyChanged("WasimSsgFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WasimMassInputFile
    {
        get
        {
            return this.wasimMassInputFileField;
        }
        set
        {
            this.wasimMassInputFileField = value;
            this.RaisePropertyChanged("WasimMassInputFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool WasimUseStructureModelFile
    {
        get
        {
            return this.wasimUseStructureModelFileField;
        }
        set
        {
            this.wasimUseStructureModelFileField = value;
            this.RaisePropertyChanged("WasimUseStructureModelFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SeparateMorisonModelFile
    {
        get
        {
            return this.separateMorisonModelFileField;
        }
        set
        {
            this.separateMorisonModelFileField = value;
            this.RaisePropertyChanged("SeparateMorisonModelFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MorisonModelFile
    {
        get
        {
            return this.morisonModelFileField;
        }
        set
        {
            this.morisonModelFileField = value;
            this.RaisePropertyChanged("MorisonModelFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool WasimSolveSimaUseWaveElevationFile
    {
        get
        {
            return this.wasimSolveSimaUseWaveElevationFileField;
        }
        set
        {
            this.wasimSolveSimaUseWaveElevationFileField = value;
            this.RaisePropertyChanged("WasimSolveSimaUseWaveElevationFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool WasimSolveSimaUseWaveComponentsElevationFile
    {
        get
        {
            return this.wasimSolveSimaUseWaveComponentsElevationFileField;
        }
        set
        {
            this.wasimSolveSimaUseWaveComponentsElevationFileField = value;
            this.RaisePropertyChanged("WasimSolveSimaUseWaveComponentsElevationFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SesamCoreRunScreeningCheck
    {
        get
        {
            return this.sesamCoreRunScreeningCheckField;
        }
        set
        {
            this.sesamCoreRunScreeningCheckField = value;
            this.RaisePropertyChanged("SesamCoreRunScreeningCheck");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SesamCoreRunHotSpotCheck
    {
        get
        {
            return this.sesamCoreRunHotSpotCheckField;
        }
        set
        {
            this.sesamCoreRunHotSpotCheckField = value;
            this.RaisePropertyChanged("SesamCoreRunHotSpotCheck");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCoreInput
    {
        get
        {
            return this.sesamCoreInputField;
        }
        set
        {
            this.sesamCoreInputField = value;
            this.RaisePropertyChanged("SesamCoreInput");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCoreCapacityModelFile
    {
        get
        {
            return this.sesamCoreCapacityModelFileField;
        }
        set
        {
            this.sesamCoreCapacityModelFileField = value;
            this.RaisePropertyChanged("SesamCoreCapacityModelFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCoreHotSpotModelFile
    {
        get
        {
            return this.sesamCoreHotSpotModelFileField;
        }
        set
        {
            this.sesamCoreHotSpotModelFileField = value;
            this.RaisePropertyChanged("SesamCoreHotSpotModelFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCoreScreeningModelFile
    {
        get
        {
            return this.sesamCoreScreeningModelFileField;
        }
        set
        {
            this.sesamCoreScreeningModelFileField = value;
            this.RaisePropertyChanged("SesamCoreScreeningModelFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCoreScorePath
    {
        get
        {
            return this.sesamCoreScorePathField;
        }
        set
        {
            this.sesamCoreScorePathField = value;
            this.RaisePropertyChanged("SesamCoreScorePath");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCorePostProcessedElements
    {
        get
        {
            return this.sesamCorePostProcessedElementsField;
        }
        set
        {
            this.sesamCorePostProcessedElementsField = value;
            this.RaisePropertyChanged("SesamCorePostProcessedElements");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCorePostProcessedSets
    {
        get
        {
            return this.sesamCorePostProcessedSetsField;
        }
        set
        {
            this.sesamCorePostProcessedSetsField = value;
            this.RaisePropertyChanged("SesamCorePostProcessedSets");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpProjectSettingsResponseReconstruction ResponseReconstruction
    {
        get
        {
            return this.responseReconstructionField;
        }
        set
        {
            this.responseReconstructionField = value;
            this.RaisePropertyChanged("ResponseReconstruction");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseWindNodeNumber
    {
        get
        {
            return this.useWindNodeNumberField;
        }
        set
        {
            this.useWindNodeNumberField = value;
            this.RaisePropertyChanged("UseWindNodeNumber");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SesamCoreExtraCmdLineArgsEnabled
    {
        get
        {
            return this.sesamCoreExtraCmdLineArgsEnabledField;
        }
        set
        {
            this.sesamCoreExtraCmdLineArgsEnabledField = value;
            this.RaisePropertyChanged("SesamCoreExtraCmdLineArgsEnabled");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SesamCoreExtraCmdLineArgs
    {
        get
        {
            return this.sesamCoreExtraCmdLineArgsField;
        }
        set
        {
            this.sesamCoreExtraCmdLineArgsField = value;
            this.RaisePropertyChanged("SesamCoreExtraCmdLineArgs");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SaveDisplacementsToFile
    {
        get
        {
            return this.saveDisplacementsToFileField;
        }
        set
        {
            this.saveDisplacementsToFileField = value;
            this.RaisePropertyChanged("SaveDisplacementsToFile");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseWindNodeCoordinates
    {
        get
        {
            return this.useWindNodeCoordinatesField;
        }
        set
        {
            this.useWindNodeCoordinatesField = value;
            this.RaisePropertyChanged("UseWindNodeCoordinates");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseWindMultipleLoadPoints
    {
        get
        {
            return this.useWindMultipleLoadPointsField;
        }
        set
        {
            this.useWindMultipleLoadPointsField = value;
            this.RaisePropertyChanged("UseWindMultipleLoadPoints");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int NumberOfInternalModesForSuperelement
    {
        get
        {
            return this.numberOfInternalModesForSuperelementField;
        }
        set
        {
            this.numberOfInternalModesForSuperelementField = value;
            this.RaisePropertyChanged("NumberOfInternalModesForSuperelement");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseSimulationLengthGlobal
    {
        get
        {
            return this.useSimulationLengthGlobalField;
        }
        set
        {
            this.useSimulationLengthGlobalField = value;
            this.RaisePropertyChanged("UseSimulationLengthGlobal");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseSimulationLengthPerLoadCase
    {
        get
        {
            return this.useSimulationLengthPerLoadCaseField;
        }
        set
        {
            this.useSimulationLengthPerLoadCaseField = value;
            this.RaisePropertyChanged("UseSimulationLengthPerLoadCase");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int NumberOfAdditionalFrameworkFiles
    {
        get
        {
            return this.numberOfAdditionalFrameworkFilesField;
        }
        set
        {
            this.numberOfAdditionalFrameworkFilesField = value;
            this.RaisePropertyChanged("NumberOfAdditionalFrameworkFiles");
        }
    }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("FrameworkFileSpecification", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public InputFileSpecification[] FrameworkFiles
    {
        get
        {
            return this.frameworkFilesField;
        }
        set
        {
            this.frameworkFilesField = value;
            this.RaisePropertyChanged("FrameworkFiles");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool CodeCheckWithSesamCore
    {
        get
        {
            return this.codeCheckWithSesamCoreField;
        }
        set
        {
            this.codeCheckWithSesamCoreField = value;
            this.RaisePropertyChanged("CodeCheckWithSesamCore");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int NumberOfAdditionalSesamCoreFiles
    {
        get
        {
            return this.numberOfAdditionalSesamCoreFilesField;
        }
        set
        {
            this.numberOfAdditionalSesamCoreFilesField = value;
            this.RaisePropertyChanged("NumberOfAdditionalSesamCoreFiles");
        }
    }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("SesamCoreFileSpecification", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public InputFileSpecification[] SesamCoreFiles
    {
        get
        {
            return this.sesamCoreFilesField;
        }
        set
        {
            this.sesamCoreFilesField = value;
            this.RaisePropertyChanged("SesamCoreFiles");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WaveElevationsFileMainWave
    {
        get
        {
            return this.waveElevationsFileMainWaveField;
        }
        set
        {
            this.waveElevationsFileMainWaveField = value;
            this.RaisePropertyChanged("WaveElevationsFileMainWave");
        }
    }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("File", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public string[] WaveElevationsFileAdditionalWaves
    {
        get
        {
            return this.waveElevationsFileAdditionalWavesField;
        }
        set
        {
            this.waveElevationsFileAdditionalWavesField = value;
            this.RaisePropertyChanged("WaveElevationsFileAdditionalWaves");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WaveSpectraFileMainWave
    {
        get
        {
            return this.waveSpectraFileMainWaveField;
        }
        set
        {
            this.waveSpectraFileMainWaveField = value;
            this.RaisePropertyChanged("WaveSpectraFileMainWave");
        }
    }

    [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItem("File", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public string[] WaveSpectraFileAdditionalWaves
    {
        get
        {
            return this.waveSpectraFileAdditionalWavesField;
        }
        set
        {
            this.waveSpectraFileAdditionalWavesField = value;
            this.RaisePropertyChanged("WaveSpectraFileAdditionalWaves");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double? MaximumFrequency
    {
        get
        {
            return this.maximumFrequencyField;
        }
        set
        {
            this.maximumFrequencyField = value;
            this.RaisePropertyChanged("MaximumFrequency");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public StructureType StructureType
    {
        get
        {
            return this.structureTypeField;
        }
        set
        {
            this.structureTypeField = value;
            this.RaisePropertyChanged("StructureType");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public WorkflowType WorkflowType
    {
        get
        {
            return this.workflowTypeField;
        }
        set
        {
            this.workflowTypeField = value;
            this.RaisePropertyChanged("WorkflowType");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public CoupledAnalysisType CoupledAnalysisType
    {
        get
        {
            return this.coupledAnalysisTypeField;
        }
        set
        {
            this.coupledAnalysisTypeField = value;
            this.RaisePropertyChanged("CoupledAnalysisType");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public WorkspaceType WorkspaceType
    {
        get
        {
            return this.workspaceTypeField;
        }
        set
        {
            this.workspaceTypeField = value;
            this.RaisePropertyChanged("WorkspaceType");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpProjectSettingsAnalysisMethod AnalysisMethod
    {
        get
        {
            return this.analysisMethodField;
        }
        set
        {
            this.analysisMethodField = value;
            this.RaisePropertyChanged("AnalysisMethod");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseSameSeismicTypeForAllPrescribedNodes
    {
        get
        {
            return this.useSameSeismicTypeForAllPrescribedNodesField;
        }
        set
        {
            this.useSameSeismicTypeForAllPrescribedNodesField = value;
            this.RaisePropertyChanged("UseSameSeismicTypeForAllPrescribedNodes");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseDifferentSeismicTypePerPrescribedNode
    {
        get
        {
            return this.useDifferentSeismicTypePerPrescribedNodeField;
        }
        set
        {
            this.useDifferentSeismicTypePerPrescribedNodeField = value;
            this.RaisePropertyChanged("UseDifferentSeismicTypePerPrescribedNode");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseSeismicApplicationPerZLevel
    {
        get
        {
            return this.useSeismicApplicationPerZLevelField;
        }
        set
        {
            this.useSeismicApplicationPerZLevelField = value;
            this.RaisePropertyChanged("UseSeismicApplicationPerZLevel");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool ForceControlledAnalysis
    {
        get
        {
            return this.forceControlledAnalysisField;
        }
        set
        {
            this.forceControlledAnalysisField = value;
            this.RaisePropertyChanged("ForceControlledAnalysis");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool DisplacementControlledAnalysis
    {
        get
        {
            return this.displacementControlledAnalysisField;
        }
        set
        {
            this.displacementControlledAnalysisField = value;
            this.RaisePropertyChanged("DisplacementControlledAnalysis");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool UseStaticEquilibrium
    {
        get
        {
            return this.useStaticEquilibriumField;
        }
        set
        {
            this.useStaticEquilibriumField = value;
            this.RaisePropertyChanged("UseStaticEquilibrium");
        }
    }

    [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public BuoyancyAndMarineGrowthType BuoyancyAndMarineGrowth
    {
        get
        {
            return this.buoyancyAndMarineGrowthField;
        }
        set
        {
            this.buoyancyAndMarineGrowthField = value;
            this.RaisePropertyChanged("BuoyancyAndMarineGrowth");
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
#pragma warning restore 1591
