using System.Xml.Serialization;

namespace SesamWindModel;

#pragma warning disable
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class SesamWindExtensionSetUp : System.ComponentModel.INotifyPropertyChanged
{

    private SesamWindExtensionSetUpProjectSettings projectSettingsField;

    private SesamWindExtensionSetUpWaveWindCombination[] waveWindCombinationField;

    private SesamWindExtensionSetUpCleanUpSettings cleanUpSettingsField;

    private SelectionSpecification[] downloadFilesSettingsCloudField;

    private SesamWindExtensionSetUpAnalysisSpecification[] analysisSpecificationField;

    private SesamWindExtensionSetUpGeneral generalField;

    private string versionField;

    private string workspaceIdField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpProjectSettings ProjectSettings
    {
        get
        {
            return this.projectSettingsField;
        }
        set
        {
            this.projectSettingsField = value;
            this.RaisePropertyChanged("ProjectSettings");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("WaveWindCombination", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpWaveWindCombination[] WaveWindCombination
    {
        get
        {
            return this.waveWindCombinationField;
        }
        set
        {
            this.waveWindCombinationField = value;
            this.RaisePropertyChanged("WaveWindCombination");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpCleanUpSettings CleanUpSettings
    {
        get
        {
            return this.cleanUpSettingsField;
        }
        set
        {
            this.cleanUpSettingsField = value;
            this.RaisePropertyChanged("CleanUpSettings");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("DownloadSpecification", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
    public SelectionSpecification[] DownloadFilesSettingsCloud
    {
        get
        {
            return this.downloadFilesSettingsCloudField;
        }
        set
        {
            this.downloadFilesSettingsCloudField = value;
            this.RaisePropertyChanged("DownloadFilesSettingsCloud");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AnalysisSpecification", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpAnalysisSpecification[] AnalysisSpecification
    {
        get
        {
            return this.analysisSpecificationField;
        }
        set
        {
            this.analysisSpecificationField = value;
            this.RaisePropertyChanged("AnalysisSpecification");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public SesamWindExtensionSetUpGeneral General
    {
        get
        {
            return this.generalField;
        }
        set
        {
            this.generalField = value;
            this.RaisePropertyChanged("General");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Version
    {
        get
        {
            return this.versionField;
        }
        set
        {
            this.versionField = value;
            this.RaisePropertyChanged("Version");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WorkspaceId
    {
        get
        {
            return this.workspaceIdField;
        }
        set
        {
            this.workspaceIdField = value;
            this.RaisePropertyChanged("WorkspaceId");
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class SesamWindExtensionSetUpWaveWindCombination : System.ComponentModel.INotifyPropertyChanged
{
    private double progressField;
    private string jobStatus;
    private string constrainedWaveHeightEnabled;
    private string constrainedWaveTimeEnabled;
    private string constrainedWavePeriodEnabled;
    private string currentIdEnabled;
    private bool waveHeightEnabled;
    private bool waveHeight2Enabled;
    private bool mainWaveDirectionEnabled;
    private bool mainWaveDirection2Enabled;
    private bool seedEnabled;
    private bool seed2Enabled;
    private bool wavePeriodEnabled;
    private bool wavePeriod2Enabled;
    private bool peakShapeEnabled;
    private bool peakShape2Enabled;

    /// <summary>
    /// Who made the last change to the combination's input (not stored in the workspace file).
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public CoUserOrigin LastEditByUser { get; set; }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public double Progress
    {
        get
        {
            return this.progressField;
        }
        set
        {
            if( value != this.progressField )
            {
                this.progressField = value;
                this.RaisePropertyChanged( "Progress" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public string JobStatus
    {
        get
        {
            return this.jobStatus;
        }
        set
        {
            if( value != this.jobStatus )
            {
                this.jobStatus = value;
                this.RaisePropertyChanged( "JobStatus" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public AnalysisState AnalysisState
    {
        get
        {
            return this.analysisState;
        }
        set
        {
            if( value != this.analysisState )
            {
                this.analysisState = value;
                this.RaisePropertyChanged( "AnalysisState" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public string ConstrainedWaveHeightEnabled
    {
        get
        {
            return this.constrainedWaveHeightEnabled;
        }
        set
        {
            if( value != this.constrainedWaveHeightEnabled )
            {
                this.constrainedWaveHeightEnabled = value;
                this.RaisePropertyChanged( "ConstrainedWaveHeightEnabled" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public string ConstrainedWaveTimeEnabled
    {
        get
        {
            return this.constrainedWaveTimeEnabled;
        }
        set
        {
            if( value != this.constrainedWaveTimeEnabled )
            {
                this.constrainedWaveTimeEnabled = value;
                this.RaisePropertyChanged( "ConstrainedWaveTimeEnabled" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public string ConstrainedWavePeriodEnabled
    {
        get
        {
            return this.constrainedWavePeriodEnabled;
        }
        set
        {
            if( value != this.constrainedWavePeriodEnabled )
            {
                this.constrainedWavePeriodEnabled = value;
                this.RaisePropertyChanged( "ConstrainedWavePeriodEnabled" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore]
    public string CurrentIdEnabled
    {
        get
        {
            return this.currentIdEnabled;
        }
        set
        {
            if( value != this.currentIdEnabled )
            {
                this.currentIdEnabled = value;
                this.RaisePropertyChanged( "CurrentIdEnabled" );
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool WaveHeightEnabled
    {
        get
        {
            return this.waveHeightEnabled;
        }
        set
        {
            if ((value != this.waveHeightEnabled))
            {
                this.waveHeightEnabled = value;
                this.RaisePropertyChanged("WaveHeightEnabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool WaveHeight2Enabled
    {
        get
        {
            return this.waveHeight2Enabled;
        }
        set
        {
            if ((value != this.waveHeight2Enabled))
            {
                this.waveHeight2Enabled = value;
                this.RaisePropertyChanged("WaveHeight2Enabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool MainWaveDirectionEnabled
    {
        get
        {
            return this.mainWaveDirectionEnabled;
        }
        set
        {
            if ((value != this.mainWaveDirectionEnabled))
            {
                this.mainWaveDirectionEnabled = value;
                this.RaisePropertyChanged("MainWaveDirectionEnabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool MainWaveDirection2Enabled
    {
        get
        {
            return this.mainWaveDirection2Enabled;
        }
        set
        {
            if ((value != this.mainWaveDirection2Enabled))
            {
                this.mainWaveDirection2Enabled = value;
                this.RaisePropertyChanged("MainWaveDirection2Enabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool SeedEnabled
    {
        get
        {
            return this.seedEnabled;
        }
        set
        {
            if ((value != this.seedEnabled))
            {
                this.seedEnabled = value;
                this.RaisePropertyChanged("SeedEnabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool Seed2Enabled
    {
        get
        {
            return this.seed2Enabled;
        }
        set
        {
            if ((value != this.seed2Enabled))
            {
                this.seed2Enabled = value;
                this.RaisePropertyChanged("Seed2Enabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool WavePeriodEnabled
    {
        get
        {
            return this.wavePeriodEnabled;
        }
        set
        {
            if ((value != this.wavePeriodEnabled))
            {
                this.wavePeriodEnabled = value;
                this.RaisePropertyChanged("WavePeriodEnabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool WavePeriod2Enabled
    {
        get
        {
            return this.wavePeriod2Enabled;
        }
        set
        {
            if ((value != this.wavePeriod2Enabled))
            {
                this.wavePeriod2Enabled = value;
                this.RaisePropertyChanged("WavePeriod2Enabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool PeakShapeEnabled
    {
        get
        {
            return this.peakShapeEnabled;
        }
        set
        {
            if ((value != this.peakShapeEnabled))
            {
                this.peakShapeEnabled = value;
                this.RaisePropertyChanged("PeakShapeEnabled");
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool PeakShape2Enabled
    {
        get
        {
            return this.peakShape2Enabled;
        }
        set
        {
            if ((value != this.peakShape2Enabled))
            {
                this.peakShape2Enabled = value;
                this.RaisePropertyChanged("PeakShape2Enabled");
            }
        }
    }

    private bool spectrumEnabled;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool SpectrumEnabled
    {
        get
        {
            return this.spectrumEnabled;
        }
        set
        {
            if (value != this.spectrumEnabled)
            {
                this.spectrumEnabled = value;
                this.RaisePropertyChanged("SpectrumEnabled");
            }
        }
    }

    private bool spectrum2Enabled;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool Spectrum2Enabled
    {
        get
        {
            return this.spectrum2Enabled;
        }
        set
        {
            if (value != this.spectrum2Enabled)
            {
                this.spectrum2Enabled = value;
                this.RaisePropertyChanged("Spectrum2Enabled");
            }
        }
    }

    private bool spectrumUserDefinedInFile = false;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool SpectrumUserDefinedInFile
    {
        get
        {
            return this.spectrumUserDefinedInFile;
        }
        set
        {
            if (value != this.spectrumUserDefinedInFile)
            {
                this.spectrumUserDefinedInFile = value;
                this.RaisePropertyChanged("SpectrumUserDefinedInFile");
            }
        }
    }


    private bool spectrum2UserDefinedInFile = false;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool Spectrum2UserDefinedInFile
    {
        get
        {
            return this.spectrum2UserDefinedInFile;
        }
        set
        {
            if (value != this.spectrum2UserDefinedInFile)
            {
                this.spectrum2UserDefinedInFile = value;
                this.RaisePropertyChanged("Spectrum2UserDefinedInFile");
            }
        }
    }

    private string spectrumTextColor;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public string SpectrumTextColor
    {
        get
        {
            return this.spectrumTextColor;
        }
        set
        {
            if (value != this.spectrumTextColor)
            {
                this.spectrumTextColor = value;
                this.RaisePropertyChanged("SpectrumTextColor");
            }
        }
    }

    private string spectrum2TextColor;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public string Spectrum2TextColor
    {
        get
        {
            return this.spectrum2TextColor;
        }
        set
        {
            if (value != this.spectrum2TextColor)
            {
                this.spectrum2TextColor = value;
                this.RaisePropertyChanged("Spectrum2TextColor");
            }
        }
    }

    private bool invalidInputPath = false;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnore()]
    public bool InvalidInputPath
    {
        get
        {
            return this.invalidInputPath;
        }
        set
        {
            if (value != this.invalidInputPath)
            {
                this.invalidInputPath = value;
                this.RaisePropertyChanged("InvalidInputPath");
            }
        }
    }

    private AnalysisState analysisState;

    public void RaisePropertyChangedAnalysisState()
    {
        this.RaisePropertyChanged("AnalysisState");
    }

    public SesamWindExtensionSetUpWaveWindCombination CloneWithNewId()
    {
        SesamWindExtensionSetUpWaveWindCombination newCopyWithNewId = (SesamWindExtensionSetUpWaveWindCombination) this.MemberwiseClone();
        newCopyWithNewId.UniqueId = System.Guid.NewGuid().ToString();
        return newCopyWithNewId;
    }

    private bool selectedField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Selected
    {
        get
        {
            return this.selectedField;
        }
        set
        {
            this.selectedField = value;
            this.RaisePropertyChanged("Selected");
        }
    }

    private string uniqueIdField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string UniqueId
    {
        get
        {
            return this.uniqueIdField;
        }
        set
        {
            this.uniqueIdField = value;
            this.RaisePropertyChanged("UniqueId");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int SeaStateFileNumber
    {
        get
        {
            return this.seaStateFileNumberField;
        }
        set
        {
            this.seaStateFileNumberField = value;
            this.RaisePropertyChanged("SeaStateFileNumber");
        }
    }
    
    private int seaStateFileNumberField;
    private double mainWaveDirectionField;
    private double mainWaveDirection2Field;
    private string waveHeightField;
    private string waveHeight2Field;
    private string zeroCrossingPeriodField;
    private string zeroCrossingPeriod2Field;
    private string gammaField;
    private string gamma2Field;
    private string windInputFileField;
    private string interfaceDisplacementFileField;
    private string seismicAccelerationInputFileField;
    private string seismicDisplacementInputFileField;
    private string resultInputFileField;
    private double windDirectionField;
    private string seaStateDescriptionField;
    private double waveSeedField;
    private double waveSeed2Field;
    private int currentIdField;
    private double windSpeedField;
    private double waterDepthDifferenceField;
    private double offsetTimeField;
    private double fatigueStopTimeField;
    private double numberofOccurrencesField;
    private string nameField;
    private double windDataRotationField;
    private double interfaceDisplacementRotationField;
    private double yawErrorField;
    private double loadFactorEnvironmentField;
    private string loadFactorGravityField;
    private string loadFactorBuoyancyField;
    private double seastatsSimulationLengthField;
    private double timeStepField;
    private double wavePeakTimeField;
    private double wavePeakHeightField;
    private double wavePeakPeriodField;
    private string bladedInputFileField;
    private int waveSpectrumField;
    private int waveSpectrum2Field;
    private string bladedOutputFilesFolderField;
    private string bladedOutputFilesNameField;
    private string simaOutputFilesFolderField;
    private string simaOutputFilesNameField;
    private bool bladedOutputFilesFolderEnabledField;
    private bool simaOutputFilesFolderEnabledField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double MainWaveDirection
    {
        get
        {
            return this.mainWaveDirectionField;
        }
        set
        {
            this.mainWaveDirectionField = value;
            this.RaisePropertyChanged("MainWaveDirection");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double MainWaveDirection2
    {
        get
        {
            return this.mainWaveDirection2Field;
        }
        set
        {
            this.mainWaveDirection2Field = value;
            this.RaisePropertyChanged("MainWaveDirection2");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WaveHeight
    {
        get
        {
            return this.waveHeightField;
        }
        set
        {
            this.waveHeightField = value;
            this.RaisePropertyChanged("WaveHeight");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WaveHeight2
    {
        get
        {
            return this.waveHeight2Field;
        }
        set
        {
            this.waveHeight2Field = value;
            this.RaisePropertyChanged("WaveHeight2");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ZeroCrossingPeriod
    {
        get
        {
            return this.zeroCrossingPeriodField;
        }
        set
        {
            this.zeroCrossingPeriodField = value;
            this.RaisePropertyChanged("ZeroCrossingPeriod");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ZeroCrossingPeriod2
    {
        get
        {
            return this.zeroCrossingPeriod2Field;
        }
        set
        {
            this.zeroCrossingPeriod2Field = value;
            this.RaisePropertyChanged("ZeroCrossingPeriod2");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Gamma
    {
        get
        {
            return this.gammaField;
        }
        set
        {
            this.gammaField = value;
            this.RaisePropertyChanged("Gamma");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Gamma2
    {
        get
        {
            return this.gamma2Field;
        }
        set
        {
            this.gamma2Field = value;
            this.RaisePropertyChanged("Gamma2");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string WindInputFile
    {
        get
        {
            return this.windInputFileField;
        }
        set
        {
            this.windInputFileField = value;
            this.RaisePropertyChanged("WindInputFile");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string InterfaceDisplacementFile
    {
        get
        {
            return this.interfaceDisplacementFileField;
        }
        set
        {
            this.interfaceDisplacementFileField = value;
            this.RaisePropertyChanged("InterfaceDisplacementFile");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SeismicAccelerationInputFile
    {
        get
        {
            return this.seismicAccelerationInputFileField;
        }
        set
        {
            this.seismicAccelerationInputFileField = value;
            this.RaisePropertyChanged("SeismicAccelerationInputFile");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SeismicDisplacementInputFile
    {
        get
        {
            return this.seismicDisplacementInputFileField;
        }
        set
        {
            this.seismicDisplacementInputFileField = value;
            this.RaisePropertyChanged("SeismicDisplacementInputFile");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ResultInputFile
    {
        get
        {
            return this.resultInputFileField;
        }
        set
        {
            this.resultInputFileField = value;
            this.RaisePropertyChanged("ResultInputFile");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WindDirection
    {
        get
        {
            return this.windDirectionField;
        }
        set
        {
            windDirectionField = value;
            this.RaisePropertyChanged("WindDirection");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SeaStateDescription
    {
        get
        {
            return this.seaStateDescriptionField;
        }
        set
        {
            seaStateDescriptionField = value;
            this.RaisePropertyChanged("SeaStateDescription");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WaveSeed
    {
        get
        {
            return this.waveSeedField;
        }
        set
        {
            this.waveSeedField = value;
            this.RaisePropertyChanged("WaveSeed");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WaveSeed2
    {
        get
        {
            return this.waveSeed2Field;
        }
        set
        {
            this.waveSeed2Field = value;
            this.RaisePropertyChanged("WaveSeed2");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int CurrentId
    {
        get
        {
            return this.currentIdField;
        }
        set
        {
            this.currentIdField = value;
            this.RaisePropertyChanged("CurrentId");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WindSpeed
    {
        get
        {
            return this.windSpeedField;
        }
        set
        {
            this.windSpeedField = value;
            this.RaisePropertyChanged("WindSpeed");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WaterDepthDifference
    {
        get
        {
            return this.waterDepthDifferenceField;
        }
        set
        {
            this.waterDepthDifferenceField = value;
            this.RaisePropertyChanged("WaterDepthDifference");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double OffsetTime
    {
        get
        {
            return this.offsetTimeField;
        }
        set
        {
            this.offsetTimeField = value;
            this.RaisePropertyChanged("OffsetTime");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double FatigueStopTime
    {
        get
        {
            return this.fatigueStopTimeField;
        }
        set
        {
            this.fatigueStopTimeField = value;
            this.RaisePropertyChanged("FatigueStopTime");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double NumberofOccurrences
    {
        get
        {
            return this.numberofOccurrencesField;
        }
        set
        {
            this.numberofOccurrencesField = value;
            this.RaisePropertyChanged("NumberofOccurrences");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
            this.RaisePropertyChanged("Name");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WindDataRotation
    {
        get
        {
            return this.windDataRotationField;
        }
        set
        {
            this.windDataRotationField = value;
            this.RaisePropertyChanged("WindDataRotation");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double InterfaceDisplacementRotation
    {
        get
        {
            return this.interfaceDisplacementRotationField;
        }
        set
        {
            this.interfaceDisplacementRotationField = value;
            this.RaisePropertyChanged("InterfaceDisplacementRotation");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double YawError
    {
        get
        {
            return this.yawErrorField;
        }
        set
        {
            this.yawErrorField = value;
            this.RaisePropertyChanged("YawError");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double LoadFactorEnvironment
    {
        get
        {
            return this.loadFactorEnvironmentField;
        }
        set
        {
            this.loadFactorEnvironmentField = value;
            this.RaisePropertyChanged("LoadFactorEnvironment");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string LoadFactorGravity
    {
        get
        {
            return this.loadFactorGravityField;
        }
        set
        {
            this.loadFactorGravityField = value;
            this.RaisePropertyChanged("LoadFactorGravity");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string LoadFactorBuoyancy
    {
        get
        {
            return this.loadFactorBuoyancyField;
        }
        set
        {
            this.loadFactorBuoyancyField = value;
            this.RaisePropertyChanged("LoadFactorBuoyancy");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WavePeakTime
    {
        get
        {
            return this.wavePeakTimeField;
        }
        set
        {
            this.wavePeakTimeField = value;
            this.RaisePropertyChanged("WavePeakTime");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WavePeakHeight
    {
        get
        {
            return this.wavePeakHeightField;
        }
        set
        {
            this.wavePeakHeightField = value;
            this.RaisePropertyChanged("WavePeakHeight");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double WavePeakPeriod
    {
        get
        {
            return this.wavePeakPeriodField;
        }
        set
        {
            this.wavePeakPeriodField = value;
            this.RaisePropertyChanged("WavePeakPeriod");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string BladedInputFile
    {
        get
        {
            return this.bladedInputFileField;
        }
        set
        {
            this.bladedInputFileField = value;
            this.RaisePropertyChanged("BladedInputFile");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int WaveSpectrum
    {
        get
        {
            return this.waveSpectrumField;
        }
        set
        {
            this.waveSpectrumField = value;
            this.RaisePropertyChanged("WaveSpectrum");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int WaveSpectrum2
    {
        get
        {
            return this.waveSpectrum2Field;
        }
        set
        {
            this.waveSpectrum2Field = value;
            this.RaisePropertyChanged("WaveSpectrum2");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string BladedOutputFilesFolder
    {
        get
        {
            return this.bladedOutputFilesFolderField;
        }
        set
        {
            this.bladedOutputFilesFolderField = value;
            this.RaisePropertyChanged("BladedOutputFilesFolder");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string BladedOutputFilesName
    {
        get
        {
            return this.bladedOutputFilesNameField;
        }
        set
        {
            this.bladedOutputFilesNameField = value;
            this.RaisePropertyChanged("BladedOutputFilesName");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SimaOutputFilesFolder
    {
        get
        {
            return this.simaOutputFilesFolderField;
        }
        set
        {
            this.simaOutputFilesFolderField = value;
            this.RaisePropertyChanged("SimaOutputFilesFolder");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SimaOutputFilesName
    {
        get
        {
            return this.simaOutputFilesNameField;
        }
        set
        {
            this.simaOutputFilesNameField = value;
            this.RaisePropertyChanged("SimaOutputFilesName");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool BladedOutputFilesFolderEnabled
    {
        get
        {
            return this.bladedOutputFilesFolderEnabledField;
        }
        set
        {
            this.bladedOutputFilesFolderEnabledField = value;
            this.RaisePropertyChanged("BladedOutputFilesFolderEnabled");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool SimaOutputFilesFolderEnabled
    {
        get
        {
            return this.simaOutputFilesFolderEnabledField;
        }
        set
        {
            this.simaOutputFilesFolderEnabledField = value;
            this.RaisePropertyChanged("SimaOutputFilesFolderEnabled");
        }
    }

    public SesamWindExtensionSetUpWaveWindCombination()
    {
        this.waveSpectrumField = 2;
        this.waveSpectrum2Field = 2;
    }

    protected void RaisePropertyChanged(string propertyName)
    {
        var propertyChanged = this.PropertyChanged;
        if (propertyChanged != null)
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}
#pragma warning restore
