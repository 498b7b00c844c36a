/*
 * Keeps the converter's per-user choices in an ApplicationSettingsBase store, which the rest of
 * the program reaches through the single Default instance. Each property reads and writes the
 * store's indexer under its own name via nameof, and each getter unboxes the stored object to the
 * declared type. Until a value has been saved, the DefaultSettingValue text is converted by the
 * settings framework to the property type and returned. Changes stay in memory until Save() is
 * called on the instance, after which they are kept per user between sessions.
 */
using System.Configuration;

namespace SesamWindManager.Properties
{
    /// <summary>
    /// The user settings of the HAWC2 to interface file converter: source folder, columns, scale factors and separators.
    /// </summary>
    internal sealed class ConverterSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Being static readonly, the instance is made once, on first use of the class;
        /// Synchronized wraps it so that reads and writes from several threads are serialized.
        /// </summary>
        private static readonly ConverterSettings defaultInstance = (ConverterSettings)Synchronized(new ConverterSettings());

        /// <summary>
        /// All callers sharing this instance edit one in-memory copy. A separately constructed
        /// ConverterSettings would load and hold its own values.
        /// </summary>
        public static ConverterSettings Default => defaultInstance;

        /// <summary>
        /// Empty by default, so a caller cannot assume a usable folder until one has been picked.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SourceFolderPath
        {
            get => (string)this[nameof(SourceFolderPath)];
            set => this[nameof(SourceFolderPath)] = value;
        }

        /// <summary>
        /// Like every column setting here, this is an int that defaults to 0; what index 0 stands
        /// for is left to the code that reads these settings.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int TimeColumn
        {
            get => (int)this[nameof(TimeColumn)];
            set => this[nameof(TimeColumn)] = value;
        }

        /// <summary>
        /// Every timestep is taken.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int OnlyTakeEverytNthTimestep
        {
            // The stored int is returned as it is; this getter applies no lower bound, so a zero
            // or negative value that was set is returned unchanged.
            get => (int)this[nameof(OnlyTakeEverytNthTimestep)];
            set => this[nameof(OnlyTakeEverytNthTimestep)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int WindDirectionColumn
        {
            get => (int)this[nameof(WindDirectionColumn)];
            set => this[nameof(WindDirectionColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int WindForceColumn
        {
            get => (int)this[nameof(WindForceColumn)];
            set => this[nameof(WindForceColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int FxColumn
        {
            get => (int)this[nameof(FxColumn)];
            set => this[nameof(FxColumn)] = value;
        }

        /// <summary>
        /// Each force and moment component, Fx to Mz, has the same three settings: a column, a
        /// factor that defaults to 1 and a NotFixed flag that defaults to True. Out of the box,
        /// every component is therefore taken from its column with a scale factor of 1.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double FxFactor
        {
            // Unlike the column settings, this is a double, so the getter cast must stay (double);
            // unboxing the stored value as any other type throws InvalidCastException.
            get => (double)this[nameof(FxFactor)];
            set => this[nameof(FxFactor)] = value;
        }

        /// <summary>
        /// Taken from its column rather than held fixed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FxNotFixed
        {
            get => (bool)this[nameof(FxNotFixed)];
            set => this[nameof(FxNotFixed)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int FyColumn
        {
            get => (int)this[nameof(FyColumn)];
            set => this[nameof(FyColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double FyFactor
        {
            get => (double)this[nameof(FyFactor)];
            set => this[nameof(FyFactor)] = value;
        }

        /// <summary>
        /// Taken from its column rather than held fixed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FyNotFixed
        {
            get => (bool)this[nameof(FyNotFixed)];
            set => this[nameof(FyNotFixed)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int FzColumn
        {
            get => (int)this[nameof(FzColumn)];
            set => this[nameof(FzColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double FzFactor
        {
            get => (double)this[nameof(FzFactor)];
            set => this[nameof(FzFactor)] = value;
        }

        /// <summary>
        /// Taken from its column rather than held fixed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FzNotFixed
        {
            get => (bool)this[nameof(FzNotFixed)];
            set => this[nameof(FzNotFixed)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MxColumn
        {
            get => (int)this[nameof(MxColumn)];
            set => this[nameof(MxColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double MxFactor
        {
            get => (double)this[nameof(MxFactor)];
            set => this[nameof(MxFactor)] = value;
        }

        /// <summary>
        /// Taken from its column rather than held fixed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool MxNotFixed
        {
            get => (bool)this[nameof(MxNotFixed)];
            set => this[nameof(MxNotFixed)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MyColumn
        {
            get => (int)this[nameof(MyColumn)];
            set => this[nameof(MyColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double MyFactor
        {
            get => (double)this[nameof(MyFactor)];
            set => this[nameof(MyFactor)] = value;
        }

        /// <summary>
        /// Taken from its column rather than held fixed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool MyNotFixed
        {
            get => (bool)this[nameof(MyNotFixed)];
            set => this[nameof(MyNotFixed)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MzColumn
        {
            get => (int)this[nameof(MzColumn)];
            set => this[nameof(MzColumn)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double MzFactor
        {
            get => (double)this[nameof(MzFactor)];
            set => this[nameof(MzFactor)] = value;
        }

        /// <summary>
        /// Taken from its column rather than held fixed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool MzNotFixed
        {
            get => (bool)this[nameof(MzNotFixed)];
            set => this[nameof(MzNotFixed)] = value;
        }

        /// <summary>
        /// The two separator flags are independent settings with defaults True and False. Whether
        /// both may be set at once is decided by the code that sets them.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SpaceSeperatedChecked
        {
            get => (bool)this[nameof(SpaceSeperatedChecked)];
            set => this[nameof(SpaceSeperatedChecked)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CommaSeperatedChecked
        {
            get => (bool)this[nameof(CommaSeperatedChecked)];
            set => this[nameof(CommaSeperatedChecked)] = value;
        }
    }
}
