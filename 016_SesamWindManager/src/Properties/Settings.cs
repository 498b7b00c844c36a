/*
 * Keeps the program's per-user preferences in an ApplicationSettingsBase store reached through
 * Default: window placement and zoom, recently used files and folders, workspace handling,
 * telemetry consent, the analysis steps to run and user-defined component values. Each property
 * maps to a store entry named after the property through nameof, and its getter unboxes the stored
 * object to the declared type. Until a value has been saved, the DefaultSettingValue text is
 * converted to the property type and returned. Renaming a property also renames its stored entry,
 * so a value saved under the old name is no longer read and the default comes back.
 */
using System.Configuration;

namespace SesamWindManager.Properties
{
    /// <summary>
    /// The user settings of the program, kept per user between sessions. Save() stores them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Made once, when the class is first used. Synchronized wraps it so that calls from
        /// several threads on this shared instance are serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every caller gets the same instance, so one caller's unsaved change is seen by all the
        /// others.
        /// </summary>
        public static Settings Default => defaultInstance;

        /// <summary>
        /// Zoom factor of every window.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double WindowScaleFactor
        {
            // Defaults to 1; the value is stored as given, and no lower or upper bound is checked
            // here.
            get => (double)this[nameof(WindowScaleFactor)];
            set => this[nameof(WindowScaleFactor)] = value;
        }

        /// <summary>
        /// Open the last used workspace at start.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AutoLaunchLastProject
        {
            get => (bool)this[nameof(AutoLaunchLastProject)];
            set => this[nameof(AutoLaunchLastProject)] = value;
        }

        /// <summary>
        /// Name of a new load case, followed by its number.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("LC")]
        public string DefaultLoadCasePrefix
        {
            // Defaults to LC. Since a new load case name is this text followed by its number, an
            // empty prefix would leave just the number.
            get => (string)this[nameof(DefaultLoadCasePrefix)];
            set => this[nameof(DefaultLoadCasePrefix)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastSelectedProjectFile
        {
            // LastSelectedProjectFile and LastSelectedProjectFolder both start empty, so code that
            // reads them must handle an empty string before using it as a path.
            get => (string)this[nameof(LastSelectedProjectFile)];
            set => this[nameof(LastSelectedProjectFile)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastSelectedProjectFolder
        {
            get => (string)this[nameof(LastSelectedProjectFolder)];
            set => this[nameof(LastSelectedProjectFolder)] = value;
        }

        /// <summary>
        /// Workspace files opened before, the latest first.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public System.Collections.Specialized.StringCollection LastUsedProjects
        {
            // The default XML is a serialized empty StringCollection, so on first start this
            // returns an empty collection rather than null. StringCollection is a reference type,
            // so adding to the returned collection edits the stored object itself.
            get => (System.Collections.Specialized.StringCollection)this[nameof(LastUsedProjects)];
            set => this[nameof(LastUsedProjects)] = value;
        }

        /// <summary>
        /// Folder where new workspaces are created.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProjectRoot
        {
            get => (string)this[nameof(ProjectRoot)];
            set => this[nameof(ProjectRoot)] = value;
        }

        /// <summary>
        /// This and the other file and folder settings down to PileSoilFolderLocation all start
        /// empty, so each holds a usable path only after one has been picked.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedBHawCSourceFolder
        {
            get => (string)this[nameof(LastUsedBHawCSourceFolder)];
            set => this[nameof(LastUsedBHawCSourceFolder)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedBladedSourceFile
        {
            get => (string)this[nameof(LastUsedBladedSourceFile)];
            set => this[nameof(LastUsedBladedSourceFile)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedSesamToBladedFileFile
        {
            get => (string)this[nameof(LastUsedSesamToBladedFileFile)];
            set => this[nameof(LastUsedSesamToBladedFileFile)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedWindFileFolder
        {
            get => (string)this[nameof(LastUsedWindFileFolder)];
            set => this[nameof(LastUsedWindFileFolder)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedSeismicAccelerationFileFolder
        {
            get => (string)this[nameof(LastUsedSeismicAccelerationFileFolder)];
            set => this[nameof(LastUsedSeismicAccelerationFileFolder)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string VtsLastUsedSourceFolder
        {
            get => (string)this[nameof(VtsLastUsedSourceFolder)];
            set => this[nameof(VtsLastUsedSourceFolder)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PileSoilFolderLocation
        {
            get => (string)this[nameof(PileSoilFolderLocation)];
            set => this[nameof(PileSoilFolderLocation)] = value;
        }

        /// <summary>
        /// This value and the two flags after it keep the last boundary and worst-result choices;
        /// they start at 0, False and False.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public double LastUsedLowestResultBoundaryValue
        {
            get => (double)this[nameof(LastUsedLowestResultBoundaryValue)];
            set => this[nameof(LastUsedLowestResultBoundaryValue)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedUseBoundaryValue
        {
            get => (bool)this[nameof(LastUsedUseBoundaryValue)];
            set => this[nameof(LastUsedUseBoundaryValue)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedShallShowWorstResultsForEachNode
        {
            get => (bool)this[nameof(LastUsedShallShowWorstResultsForEachNode)];
            set => this[nameof(LastUsedShallShowWorstResultsForEachNode)] = value;
        }

        /// <summary>
        /// Sounds are off unless the user turns them on.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MainWindowPlaySounds
        {
            get => (bool)this[nameof(MainWindowPlaySounds)];
            set => this[nameof(MainWindowPlaySounds)] = value;
        }

        /// <summary>
        /// By default the window is 1200 wide and 800 high, with its top-left corner at 50, 50, and
        /// is not maximized. The values are returned as stored, with no check that the position
        /// still lies on a screen.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public double MainWindowPositionTop
        {
            get => (double)this[nameof(MainWindowPositionTop)];
            set => this[nameof(MainWindowPositionTop)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public double MainWindowPositionLeft
        {
            get => (double)this[nameof(MainWindowPositionLeft)];
            set => this[nameof(MainWindowPositionLeft)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("800")]
        public double MainWindowSizeHeight
        {
            get => (double)this[nameof(MainWindowSizeHeight)];
            set => this[nameof(MainWindowSizeHeight)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("1200")]
        public double MainWindowSizeWidth
        {
            get => (double)this[nameof(MainWindowSizeWidth)];
            set => this[nameof(MainWindowSizeWidth)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MainWindowSizeMaximized
        {
            // Kept as its own flag, independent of the height and width values above.
            get => (bool)this[nameof(MainWindowSizeMaximized)];
            set => this[nameof(MainWindowSizeMaximized)] = value;
        }

        /// <summary>
        /// Telemetry is off until the user agrees.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OptedInOnTelemetry
        {
            get => (bool)this[nameof(OptedInOnTelemetry)];
            set => this[nameof(OptedInOnTelemetry)] = value;
        }

        /// <summary>
        /// When the telemetry question was answered, UTC round-trip format; empty when never asked.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OptInTelemetryQuestionAskedOnThisDate
        {
            // Being a string, the value is kept exactly as written. Parsing it back to a time is
            // left to the caller, which must first check for the empty default.
            get => (string)this[nameof(OptInTelemetryQuestionAskedOnThisDate)];
            set => this[nameof(OptInTelemetryQuestionAskedOnThisDate)] = value;
        }

        /// <summary>
        /// Each ShallRun flag records whether one analysis step is chosen to run. Wajac, Sestra,
        /// Merger, Framework and the four floating Wasim steps default to True, while Bladed and
        /// the response reconstruction precompute default to False.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunWajac
        {
            get => (bool)this[nameof(ShallRunWajac)];
            set => this[nameof(ShallRunWajac)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunSestra
        {
            get => (bool)this[nameof(ShallRunSestra)];
            set => this[nameof(ShallRunSestra)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunMerger
        {
            get => (bool)this[nameof(ShallRunMerger)];
            set => this[nameof(ShallRunMerger)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunFramework
        {
            get => (bool)this[nameof(ShallRunFramework)];
            set => this[nameof(ShallRunFramework)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShallRunBladed
        {
            get => (bool)this[nameof(ShallRunBladed)];
            set => this[nameof(ShallRunBladed)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShallRunResponseReconstructionPrecompute
        {
            get => (bool)this[nameof(ShallRunResponseReconstructionPrecompute)];
            set => this[nameof(ShallRunResponseReconstructionPrecompute)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunFloatingWasimSetup
        {
            get => (bool)this[nameof(ShallRunFloatingWasimSetup)];
            set => this[nameof(ShallRunFloatingWasimSetup)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunFloatingWasimSolve
        {
            get => (bool)this[nameof(ShallRunFloatingWasimSolve)];
            set => this[nameof(ShallRunFloatingWasimSolve)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunFloatingWasimSnapshots
        {
            get => (bool)this[nameof(ShallRunFloatingWasimSnapshots)];
            set => this[nameof(ShallRunFloatingWasimSnapshots)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShallRunFloatingWasimStru
        {
            get => (bool)this[nameof(ShallRunFloatingWasimStru)];
            set => this[nameof(ShallRunFloatingWasimStru)] = value;
        }

        /// <summary>
        /// Who to contact about licences.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("the Sesam support")]
        public string SupportEmail
        {
            // The default is a plain phrase, not an address, and a user can set any text.
            get => (string)this[nameof(SupportEmail)];
            set => this[nameof(SupportEmail)] = value;
        }

        /// <summary>
        /// Program that opens text and log files.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("notepad.exe")]
        public string TextEditor
        {
            // Defaults to a bare program name with no folder.
            get => (string)this[nameof(TextEditor)];
            set => this[nameof(TextEditor)] = value;
        }

        /// <summary>
        /// The six UserDefined values hold one int for each force and moment component, Fx to Mz,
        /// each defaulting to 0. The six Vts values below keep a separate set, so changing one set
        /// leaves the other as it was.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int UserDefinedFx
        {
            get => (int)this[nameof(UserDefinedFx)];
            set => this[nameof(UserDefinedFx)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int UserDefinedFy
        {
            get => (int)this[nameof(UserDefinedFy)];
            set => this[nameof(UserDefinedFy)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int UserDefinedFz
        {
            get => (int)this[nameof(UserDefinedFz)];
            set => this[nameof(UserDefinedFz)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int UserDefinedMx
        {
            get => (int)this[nameof(UserDefinedMx)];
            set => this[nameof(UserDefinedMx)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int UserDefinedMy
        {
            get => (int)this[nameof(UserDefinedMy)];
            set => this[nameof(UserDefinedMy)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int UserDefinedMz
        {
            get => (int)this[nameof(UserDefinedMz)];
            set => this[nameof(UserDefinedMz)] = value;
        }

        /// <summary>
        /// Stored apart from UserDefinedFx, with the same default of 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VtsUserDefinedFx
        {
            get => (int)this[nameof(VtsUserDefinedFx)];
            set => this[nameof(VtsUserDefinedFx)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VtsUserDefinedFy
        {
            get => (int)this[nameof(VtsUserDefinedFy)];
            set => this[nameof(VtsUserDefinedFy)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VtsUserDefinedFz
        {
            get => (int)this[nameof(VtsUserDefinedFz)];
            set => this[nameof(VtsUserDefinedFz)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VtsUserDefinedMx
        {
            get => (int)this[nameof(VtsUserDefinedMx)];
            set => this[nameof(VtsUserDefinedMx)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VtsUserDefinedMy
        {
            get => (int)this[nameof(VtsUserDefinedMy)];
            set => this[nameof(VtsUserDefinedMy)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VtsUserDefinedMz
        {
            get => (int)this[nameof(VtsUserDefinedMz)];
            set => this[nameof(VtsUserDefinedMz)] = value;
        }
    }
}
