/*
 * Holds one wave and wind combination from the SesamWindModel setup as properties that raise
 * change notifications, so a view can bind to each value and edit it. The constructor copies the
 * values from a SesamWindExtensionSetUpWaveWindCombination and turns four text flags into booleans
 * by comparing them with "true". It then builds DisabledProperties, the names of the value
 * properties whose enabled flag is false. Each setter stores its value and then calls
 * OnPropertyChanged from NotifyPropertyChangedBase. DisabledProperties is filled only once, at the
 * end of construction, so it shows the flags as they were copied and ignores later changes to
 * them.
 */
using SesamWindManager.Mvvm;
using SesamWindModel;

namespace SesamWindManager.Models;

/// <summary>
/// Besides DisabledProperties, Selected is the only property not copied from the source
/// combination, and it starts false for every instance.
/// </summary>
public class AdvancedSelectionPreviewWaveWindCombination : NotifyPropertyChangedBase
{
    /// <summary>
    /// These are backing fields for the properties below. The constructor assigns through the
    /// properties rather than these fields, so every copied value also passes through
    /// OnPropertyChanged.
    /// </summary>
    private bool selectedField;
    private string uniqueIdField;
    private int seaStateFileNumberField;
    private double mainWaveDirectionField;
    private double mainWaveDirection2Field;
    private int waveSpectrumField;
    private int waveSpectrum2Field;
    /// <summary>
    /// Wave heights, zero-crossing periods and gamma values are held as text, not numbers, and
    /// nothing in this class parses or checks them.
    /// </summary>
    private string waveHeightField;
    private string waveHeight2Field;
    private string zeroCrossingPeriodField;
    private string zeroCrossingPeriod2Field;
    private bool zeroCrossingPeriodEnabledField;
    private bool zeroCrossingPeriod2EnabledField;
    private string gammaField;
    private string gamma2Field;
    private bool gammaEnabledField;
    private bool gamma2EnabledField;
    private string windInputFileField;
    private string interfaceDisplacementFileField;
    private string seismicAccelerationInputFileField;
    private string seismicDisplacementInputFileField;
    private string resultInputFileField;
    private double windDirectionField;
    private string seaStateDescriptionField;
    private double waveSeedField;
    private double waveSeed2Field;
    private double windSpeedField;
    private double waterDepthDifferenceField;
    private double offsetTimeField;
    private double fatigueStopTimeField;
    private double numberofOccurrencesField;
    private string nameField;
    private double windDataRotationField;
    private double interfaceDisplacementRotationField;
    private double yawErrorField;
    private int currentIdField;
    private double loadFactorEnvironmentField;
    /// <summary>
    /// The gravity and buoyancy load factors are held as text, while LoadFactorEnvironment is a
    /// double.
    /// </summary>
    private string loadFactorGravityField;
    private string loadFactorGravityEnabledField;
    private string loadFactorBuoyancyField;
    private string loadFactorBuoyancyEnabledField;
    private double seastateSimlength;
    private double wavePeakTimeField;
    private double wavePeakHeightField;
    private double wavePeakPeriodField;
    /// <summary>
    /// These flags decide, once at construction, which value properties are named in
    /// DisabledProperties. InitializeListOfDisabledProperties shows which flag guards which
    /// property.
    /// </summary>
    private bool constrainedWaveHeightEnabled;
    private bool waveHeightEnabled;
    private bool waveHeight2Enabled;
    private bool constrainedWaveTimeEnabled;
    private bool constrainedWavePeriodEnabled;
    private bool waveSpectrumEnabled;
    private bool waveSpectrum2Enabled;
    private bool mainWaveDirectionEnabled;
    private bool mainWaveDirection2Enabled;
    private bool waveSeedEnabled;
    private bool waveSeed2Enabled;
    private bool currentIdEnabled;

    /// <summary>
    /// The output folder and name values have no enabled flag, so they never appear in
    /// DisabledProperties.
    /// </summary>
    private string bladedOutputFilesFolder;
    private string bladedOutputFilesName;
    private string simaOutputFilesFolder;
    private string simaOutputFilesName;

    /// <summary>
    /// Holds the exact names of the value properties whose enabled flag was false when this object
    /// was built. The names are string literals, so renaming a property without updating
    /// InitializeListOfDisabledProperties leaves a stale name here. The public setter lets callers
    /// replace the whole list.
    /// </summary>
    public System.Collections.Generic.List<string> DisabledProperties { get; set; }

    /// <summary>
    /// Reads members of the combination one after another, so a null combination throws
    /// NullReferenceException at the first read. Several source members have names that differ from
    /// their targets, and the pairings below show which source member feeds which property.
    /// </summary>
    public AdvancedSelectionPreviewWaveWindCombination(SesamWindExtensionSetUpWaveWindCombination combination)
    {
        // Every instance starts unselected, whatever the source holds.
        Selected = false;
        UniqueId = combination.UniqueId;
        SeaStateFileNumber = combination.SeaStateFileNumber;
        MainWaveDirection = combination.MainWaveDirection;
        MainWaveDirectionEnabled = combination.MainWaveDirectionEnabled;
        MainWaveDirection2 = combination.MainWaveDirection2;
        MainWaveDirection2Enabled = combination.MainWaveDirection2Enabled;
        WaveSpectrum = combination.WaveSpectrum;
        // The source names this flag SpectrumEnabled, and it becomes the enabled flag of
        // WaveSpectrum. The same holds for Spectrum2Enabled and WaveSpectrum2.
        WaveSpectrumEnabled = combination.SpectrumEnabled;
        WaveSpectrum2 = combination.WaveSpectrum2;
        WaveSpectrum2Enabled = combination.Spectrum2Enabled;
        WaveHeight = combination.WaveHeight;
        WaveHeight2 = combination.WaveHeight2;
        WaveHeightEnabled = combination.WaveHeightEnabled;
        WaveHeight2Enabled = combination.WaveHeight2Enabled;
        ZeroCrossingPeriod = combination.ZeroCrossingPeriod;
        // The source names this flag WavePeriodEnabled, and it becomes the enabled flag of
        // ZeroCrossingPeriod.
        ZeroCrossingPeriodEnabled = combination.WavePeriodEnabled;
        ZeroCrossingPeriod2 = combination.ZeroCrossingPeriod2;
        ZeroCrossingPeriod2Enabled = combination.WavePeriod2Enabled;
        Gamma = combination.Gamma;
        Gamma2 = combination.Gamma2;
        // PeakShapeEnabled and PeakShape2Enabled from the source become the enabled flags of Gamma
        // and Gamma2.
        GammaEnabled = combination.PeakShapeEnabled;
        Gamma2Enabled = combination.PeakShape2Enabled;
        WindInputFile = combination.WindInputFile;
        InterfaceDisplacementFile = combination.InterfaceDisplacementFile;
        SeismicAccelerationInputFile = combination.SeismicAccelerationInputFile;
        SeismicDisplacementInputFile = combination.SeismicDisplacementInputFile;
        ResultInputFile = combination.ResultInputFile;
        WindDirection = combination.WindDirection;
        InterfaceDisplacementRotation = combination.InterfaceDisplacementRotation;
        SeaStateDescription = combination.SeaStateDescription;
        WaveSeed = combination.WaveSeed;
        // SeedEnabled and Seed2Enabled from the source become the flags of WaveSeed and WaveSeed2.
        WaveSeedEnabled = combination.SeedEnabled;
        WaveSeed2 = combination.WaveSeed2;
        WaveSeed2Enabled = combination.Seed2Enabled;
        WindSpeed = combination.WindSpeed;
        WaterDepthDifference = combination.WaterDepthDifference;
        OffsetTime = combination.OffsetTime;
        FatigueStopTime = combination.FatigueStopTime;
        NumberofOccurrences = combination.NumberofOccurrences;
        Name = combination.Name;
        WindDataRotation = combination.WindDataRotation;
        YawError = combination.YawError;
        CurrentId = combination.CurrentId;
        LoadFactorEnvironment = combination.LoadFactorEnvironment;
        LoadFactorGravity = combination.LoadFactorGravity;
        LoadFactorBuoyancy = combination.LoadFactorBuoyancy;
        // The source member is SeastatsSimulationLength, and it is stored under the property name
        // SeastateSimlength.
        SeastateSimlength = combination.SeastatsSimulationLength;
        WavePeakHeight = combination.WavePeakHeight;
        WavePeakPeriod = combination.WavePeakPeriod;
        WavePeakTime = combination.WavePeakTime;
        // These four flags are compared with the literal "true", so only that exact text yields
        // true. For example, "True" or null gives false, and a false ConstrainedWaveHeightEnabled
        // then puts WavePeakHeight into DisabledProperties.
        ConstrainedWaveHeightEnabled = combination.ConstrainedWaveHeightEnabled == "true";
        ConstrainedWavePeriodEnabled = combination.ConstrainedWavePeriodEnabled == "true";
        ConstrainedWaveTimeEnabled = combination.ConstrainedWaveTimeEnabled == "true";
        CurrentIdEnabled = combination.CurrentIdEnabled == "true";

        // Output file locations are copied as they are, with no conversion or check.
        BladedOutputFilesFolder = combination.BladedOutputFilesFolder;
        BladedOutputFilesName = combination.BladedOutputFilesName;
        SimaOutputFilesFolder = combination.SimaOutputFilesFolder;
        SimaOutputFilesName = combination.SimaOutputFilesName;

        // This call must come last because it reads the enabled flags assigned above. If it ran
        // earlier, every flag would still be at its default of false and all sixteen properties
        // would be listed as disabled.
        InitializeListOfDisabledProperties();
    }

    /// <summary>
    /// Builds a new list and adds one property name for each of the sixteen enabled flags that is
    /// false, always in the same order. With every flag true the list is empty, and with every flag
    /// false it holds all sixteen names. A second call replaces the previous list instead of
    /// appending to it.
    /// </summary>
    private void InitializeListOfDisabledProperties()
    {
        DisabledProperties = new System.Collections.Generic.List<string>();

        // The three constrained-wave flags guard the WavePeak properties rather than properties
        // with matching names. Here, a false ConstrainedWaveHeightEnabled adds WavePeakHeight.
        if (!this.ConstrainedWaveHeightEnabled)
        {
            this.DisabledProperties.Add("WavePeakHeight");
        }
        if (!this.WaveHeightEnabled)
        {
            this.DisabledProperties.Add("WaveHeight");
        }
        if (!this.WaveHeight2Enabled)
        {
            this.DisabledProperties.Add("WaveHeight2");
        }
        // A false ConstrainedWavePeriodEnabled adds WavePeakPeriod.
        if (!this.ConstrainedWavePeriodEnabled)
        {
            this.DisabledProperties.Add("WavePeakPeriod");
        }
        if (!this.ZeroCrossingPeriodEnabled)
        {
            this.DisabledProperties.Add("ZeroCrossingPeriod");
        }
        if (!this.ZeroCrossingPeriod2Enabled)
        {
            this.DisabledProperties.Add("ZeroCrossingPeriod2");
        }
        // A false ConstrainedWaveTimeEnabled adds WavePeakTime.
        if (!this.ConstrainedWaveTimeEnabled)
        {
            this.DisabledProperties.Add("WavePeakTime");
        }
        // GammaEnabled and Gamma2Enabled hold the source's PeakShapeEnabled and PeakShape2Enabled
        // values, so those source flags decide whether Gamma and Gamma2 are listed.
        if (!this.GammaEnabled)
        {
            this.DisabledProperties.Add("Gamma");
        }
        if (!this.Gamma2Enabled)
        {
            this.DisabledProperties.Add("Gamma2");
        }
        if (!this.WaveSpectrumEnabled)
        {
            this.DisabledProperties.Add("WaveSpectrum");
        }
        if (!this.WaveSpectrum2Enabled)
        {
            this.DisabledProperties.Add("WaveSpectrum2");
        }
        // CurrentIdEnabled is the last of the four flags that came from the "true" text
        // comparison. The flags that follow were copied directly as booleans.
        if (!CurrentIdEnabled)
        {
            DisabledProperties.Add("CurrentId");
        }
        if (!WaveSeedEnabled)
        {
            DisabledProperties.Add("WaveSeed");
        }
        if (!WaveSeed2Enabled)
        {
            DisabledProperties.Add("WaveSeed2");
        }
        if (!MainWaveDirectionEnabled)
        {
            DisabledProperties.Add("MainWaveDirection");
        }
        if (!MainWaveDirection2Enabled)
        {
            DisabledProperties.Add("MainWaveDirection2");
        }
    }

    /// <summary>
    /// Not taken from the source: the constructor sets it to false, and only later assignments
    /// change it.
    /// </summary>
    public bool Selected
    {
        get => this.selectedField;
        // Stores the value and notifies on every assignment, even when the new value equals the
        // old one. Every other setter in this class works the same way.
        set
        {
            this.selectedField = value;
            // The lambda selects this property, so the notification refers to it through an
            // expression rather than a string literal.
            this.OnPropertyChanged(() => this.Selected);
        }
    }

    public string UniqueId
    {
        get => this.uniqueIdField;
        set
        {
            this.uniqueIdField = value;
            this.OnPropertyChanged(() => this.UniqueId);
        }
    }

    public int SeaStateFileNumber
    {
        get => this.seaStateFileNumberField;
        set
        {
            this.seaStateFileNumberField = value;
            this.OnPropertyChanged(() => this.SeaStateFileNumber);
        }
    }

    public double MainWaveDirection
    {
        get => this.mainWaveDirectionField;
        set
        {
            this.mainWaveDirectionField = value;
            this.OnPropertyChanged(() => this.MainWaveDirection);
        }
    }

    public double MainWaveDirection2
    {
        get => this.mainWaveDirection2Field;
        set
        {
            this.mainWaveDirection2Field = value;
            this.OnPropertyChanged(() => this.MainWaveDirection2);
        }
    }

    public int WaveSpectrum
    {
        get => this.waveSpectrumField;
        set
        {
            this.waveSpectrumField = value;
            this.OnPropertyChanged(() => this.WaveSpectrum);
        }
    }

    public int WaveSpectrum2
    {
        get => this.waveSpectrum2Field;
        set
        {
            this.waveSpectrum2Field = value;
            this.OnPropertyChanged(() => this.WaveSpectrum2);
        }
    }

    /// <summary>
    /// When WaveHeightEnabled was false at construction, WaveHeight is listed in
    /// DisabledProperties, but this setter still accepts and notifies any value.
    /// </summary>
    public string WaveHeight
    {
        get => this.waveHeightField;
        set
        {
            this.waveHeightField = value;
            this.OnPropertyChanged(() => this.WaveHeight);
        }
    }

    public string WaveHeight2
    {
        get => this.waveHeight2Field;
        set
        {
            this.waveHeight2Field = value;
            this.OnPropertyChanged(() => this.WaveHeight2);
        }
    }

    public string ZeroCrossingPeriod
    {
        get => this.zeroCrossingPeriodField;
        set
        {
            this.zeroCrossingPeriodField = value;
            this.OnPropertyChanged(() => this.ZeroCrossingPeriod);
        }
    }

    public string ZeroCrossingPeriod2
    {
        get => this.zeroCrossingPeriod2Field;
        set
        {
            this.zeroCrossingPeriod2Field = value;
            this.OnPropertyChanged(() => this.ZeroCrossingPeriod2);
        }
    }

    /// <summary>
    /// Changing this flag after construction does not add ZeroCrossingPeriod to DisabledProperties
    /// or remove it, because that list is built only once.
    /// </summary>
    public bool ZeroCrossingPeriodEnabled
    {
        get => this.zeroCrossingPeriodEnabledField;
        set
        {
            this.zeroCrossingPeriodEnabledField = value;
            this.OnPropertyChanged(() => this.ZeroCrossingPeriodEnabled);
        }
    }

    public bool ZeroCrossingPeriod2Enabled
    {
        get => this.zeroCrossingPeriod2EnabledField;
        set
        {
            this.zeroCrossingPeriod2EnabledField = value;
            this.OnPropertyChanged(() => this.ZeroCrossingPeriod2Enabled);
        }
    }

    public string Gamma
    {
        get => this.gammaField;
        set
        {
            this.gammaField = value;
            this.OnPropertyChanged(() => this.Gamma);
        }
    }

    public string Gamma2
    {
        get => this.gamma2Field;
        set
        {
            this.gamma2Field = value;
            this.OnPropertyChanged(() => this.Gamma2);
        }
    }

    public bool GammaEnabled
    {
        get => this.gammaEnabledField;
        set
        {
            this.gammaEnabledField = value;
            this.OnPropertyChanged(() => this.GammaEnabled);
        }
    }

    public bool Gamma2Enabled
    {
        get => this.gamma2EnabledField;
        set
        {
            this.gamma2EnabledField = value;
            this.OnPropertyChanged(() => this.Gamma2Enabled);
        }
    }

    public string WindInputFile
    {
        get => this.windInputFileField;
        set
        {
            this.windInputFileField = value;
            this.OnPropertyChanged(() => this.WindInputFile);
        }
    }

    public string InterfaceDisplacementFile
    {
        get => this.interfaceDisplacementFileField;
        set
        {
            this.interfaceDisplacementFileField = value;
            this.OnPropertyChanged(() => this.InterfaceDisplacementFile);
        }
    }

    public string SeismicAccelerationInputFile
    {
        get => this.seismicAccelerationInputFileField;
        set
        {
            this.seismicAccelerationInputFileField = value;
            this.OnPropertyChanged(() => this.SeismicAccelerationInputFile);
        }
    }

    public string SeismicDisplacementInputFile
    {
        get => this.seismicDisplacementInputFileField;
        set
        {
            this.seismicDisplacementInputFileField = value;
            this.OnPropertyChanged(() => this.SeismicDisplacementInputFile);
        }
    }

    public string ResultInputFile
    {
        get => this.resultInputFileField;
        set
        {
            this.resultInputFileField = value;
            this.OnPropertyChanged(() => this.ResultInputFile);
        }
    }

    public double WindDirection
    {
        get => this.windDirectionField;
        set
        {
            this.windDirectionField = value;
            this.OnPropertyChanged(() => this.WindDirection);
        }
    }

    public string SeaStateDescription
    {
        get => this.seaStateDescriptionField;
        set
        {
            this.seaStateDescriptionField = value;
            this.OnPropertyChanged(() => this.SeaStateDescription);
        }
    }

    /// <summary>
    /// The seed is a double here. If WaveSeedEnabled was false at construction, WaveSeed is listed
    /// as disabled.
    /// </summary>
    public double WaveSeed
    {
        get => this.waveSeedField;
        set
        {
            this.waveSeedField = value;
            this.OnPropertyChanged(() => this.WaveSeed);
        }
    }

    public double WaveSeed2
    {
        get => this.waveSeed2Field;
        set
        {
            this.waveSeed2Field = value;
            this.OnPropertyChanged(() => this.WaveSeed2);
        }
    }

    public double WindSpeed
    {
        get => this.windSpeedField;
        set
        {
            this.windSpeedField = value;
            this.OnPropertyChanged(() => this.WindSpeed);
        }
    }

    public double WaterDepthDifference
    {
        get => this.waterDepthDifferenceField;
        set
        {
            this.waterDepthDifferenceField = value;
            this.OnPropertyChanged(() => this.WaterDepthDifference);
        }
    }

    public double OffsetTime
    {
        get => this.offsetTimeField;
        set
        {
            this.offsetTimeField = value;
            this.OnPropertyChanged(() => this.OffsetTime);
        }
    }

    public double FatigueStopTime
    {
        get => this.fatigueStopTimeField;
        set
        {
            this.fatigueStopTimeField = value;
            this.OnPropertyChanged(() => this.FatigueStopTime);
        }
    }

    public double NumberofOccurrences
    {
        get => this.numberofOccurrencesField;
        set
        {
            this.numberofOccurrencesField = value;
            this.OnPropertyChanged(() => this.NumberofOccurrences);
        }
    }

    public string Name
    {
        get => this.nameField;
        set
        {
            this.nameField = value;
            this.OnPropertyChanged(() => this.Name);
        }
    }

    public double WindDataRotation
    {
        get => this.windDataRotationField;
        set
        {
            this.windDataRotationField = value;
            this.OnPropertyChanged(() => this.WindDataRotation);
        }
    }

    public double InterfaceDisplacementRotation
    {
        get => this.interfaceDisplacementRotationField;
        set
        {
            this.interfaceDisplacementRotationField = value;
            this.OnPropertyChanged(() => this.InterfaceDisplacementRotation);
        }
    }

    public double YawError
    {
        get => this.yawErrorField;
        set
        {
            this.yawErrorField = value;
            this.OnPropertyChanged(() => this.YawError);
        }
    }

    /// <summary>
    /// This value is paired with CurrentIdEnabled, which was set from the text comparison in the
    /// constructor.
    /// </summary>
    public int CurrentId
    {
        get => this.currentIdField;
        set
        {
            this.currentIdField = value;
            this.OnPropertyChanged(() => this.CurrentId);
        }
    }

    public double LoadFactorEnvironment
    {
        get => this.loadFactorEnvironmentField;
        set
        {
            this.loadFactorEnvironmentField = value;
            this.OnPropertyChanged(() => this.LoadFactorEnvironment);
        }
    }

    /// <summary>
    /// This factor and LoadFactorBuoyancy have no enabled property in this class, so neither is
    /// ever placed in DisabledProperties.
    /// </summary>
    public string LoadFactorGravity
    {
        get => this.loadFactorGravityField;
        set
        {
            this.loadFactorGravityField = value;
            this.OnPropertyChanged(() => this.LoadFactorGravity);
        }
    }

    public string LoadFactorBuoyancy
    {
        get => this.loadFactorBuoyancyField;
        set
        {
            this.loadFactorBuoyancyField = value;
            this.OnPropertyChanged(() => this.LoadFactorBuoyancy);
        }
    }

    /// <summary>
    /// Notifies under the name SeastateSimlength, which differs from the source member it was
    /// filled from, so bindings must use this spelling.
    /// </summary>
    public double SeastateSimlength
    {
        get => this.seastateSimlength;
        set
        {
            this.seastateSimlength = value;
            this.OnPropertyChanged(() => this.SeastateSimlength);
        }
    }

    public double WavePeakTime
    {
        get => this.wavePeakTimeField;
        set
        {
            this.wavePeakTimeField = value;
            this.OnPropertyChanged(() => this.WavePeakTime);
        }
    }

    /// <summary>
    /// Governed by ConstrainedWaveHeightEnabled rather than by a flag named after it, as set up in
    /// InitializeListOfDisabledProperties.
    /// </summary>
    public double WavePeakHeight
    {
        get => this.wavePeakHeightField;
        set
        {
            this.wavePeakHeightField = value;
            this.OnPropertyChanged(() => this.WavePeakHeight);
        }
    }

    public double WavePeakPeriod
    {
        get => this.wavePeakPeriodField;
        set
        {
            this.wavePeakPeriodField = value;
            this.OnPropertyChanged(() => this.WavePeakPeriod);
        }
    }

    /// <summary>
    /// Set from text in the constructor. Assigning it later leaves DisabledProperties unchanged, so
    /// WavePeakTime keeps whatever listing it got at construction.
    /// </summary>
    public bool ConstrainedWaveTimeEnabled
    {
        get => this.constrainedWaveTimeEnabled;
        set
        {
            this.constrainedWaveTimeEnabled = value;
            this.OnPropertyChanged(() => this.ConstrainedWaveTimeEnabled);
        }
    }

    public bool ConstrainedWaveHeightEnabled
    {
        get => this.constrainedWaveHeightEnabled;
        set
        {
            this.constrainedWaveHeightEnabled = value;
            this.OnPropertyChanged(() => this.ConstrainedWaveHeightEnabled);
        }
    }

    /// <summary>
    /// Unlike the constrained-wave flags, this one was copied directly from the source's
    /// WaveHeightEnabled without a text comparison.
    /// </summary>
    public bool WaveHeightEnabled
    {
        get => this.waveHeightEnabled;
        set
        {
            this.waveHeightEnabled = value;
            this.OnPropertyChanged(() => this.WaveHeightEnabled);
        }
    }

    public bool WaveHeight2Enabled
    {
        get => this.waveHeight2Enabled;
        set
        {
            this.waveHeight2Enabled = value;
            this.OnPropertyChanged(() => this.WaveHeight2Enabled);
        }
    }

    public bool ConstrainedWavePeriodEnabled
    {
        get => this.constrainedWavePeriodEnabled;
        set
        {
            this.constrainedWavePeriodEnabled = value;
            this.OnPropertyChanged(() => this.ConstrainedWavePeriodEnabled);
        }
    }

    public bool WaveSpectrumEnabled
    {
        get => this.waveSpectrumEnabled;
        set
        {
            this.waveSpectrumEnabled = value;
            this.OnPropertyChanged(() => this.WaveSpectrumEnabled);
        }
    }

    public bool WaveSpectrum2Enabled
    {
        get => this.waveSpectrum2Enabled;
        set
        {
            this.waveSpectrum2Enabled = value;
            this.OnPropertyChanged(() => this.WaveSpectrum2Enabled);
        }
    }

    public bool MainWaveDirectionEnabled
    {
        get => this.mainWaveDirectionEnabled;
        set
        {
            this.mainWaveDirectionEnabled = value;
            this.OnPropertyChanged(() => this.MainWaveDirectionEnabled);
        }
    }

    public bool MainWaveDirection2Enabled
    {
        get => this.mainWaveDirection2Enabled;
        set
        {
            this.mainWaveDirection2Enabled = value;
            this.OnPropertyChanged(() => this.MainWaveDirection2Enabled);
        }
    }

    public bool WaveSeedEnabled
    {
        get => this.waveSeedEnabled;
        set
        {
            this.waveSeedEnabled = value;
            this.OnPropertyChanged(() => this.WaveSeedEnabled);
        }
    }

    public bool WaveSeed2Enabled
    {
        get => this.waveSeed2Enabled;
        set
        {
            this.waveSeed2Enabled = value;
            this.OnPropertyChanged(() => this.WaveSeed2Enabled);
        }
    }

    /// <summary>
    /// Set by comparing the source text with "true". A later assignment raises a notification but
    /// does not change whether CurrentId is listed as disabled.
    /// </summary>
    public bool CurrentIdEnabled
    {
        get => this.currentIdEnabled;
        set
        {
            this.currentIdEnabled = value;
            this.OnPropertyChanged(() => this.CurrentIdEnabled);
        }
    }

    /// <summary>
    /// This and the three output properties after it pass the source value through unchanged. No
    /// flag or check applies to them.
    /// </summary>
    public string BladedOutputFilesFolder
    {
        get => this.bladedOutputFilesFolder;
        set
        {
            this.bladedOutputFilesFolder = value;
            this.OnPropertyChanged(() => this.BladedOutputFilesFolder);
        }
    }

    public string BladedOutputFilesName
    {
        get => this.bladedOutputFilesName;
        set
        {
            this.bladedOutputFilesName = value;
            this.OnPropertyChanged(() => this.BladedOutputFilesName);
        }
    }

    public string SimaOutputFilesFolder
    {
        get => this.simaOutputFilesFolder;
        set
        {
            this.simaOutputFilesFolder = value;
            this.OnPropertyChanged(() => this.SimaOutputFilesFolder);
        }
    }

    public string SimaOutputFilesName
    {
        get => this.simaOutputFilesName;
        set
        {
            this.simaOutputFilesName = value;
            this.OnPropertyChanged(() => this.SimaOutputFilesName);
        }
    }

}
