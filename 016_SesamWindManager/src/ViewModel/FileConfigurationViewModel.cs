/*
 * Abstract base view model for screens that sort project files into named categories by file-name
 * patterns. It holds the category list (FileOptions) and an Information text, and both raise
 * property-change notifications when replaced. The constructor stores the model, resets
 * Information through a virtual hook and creates three commands. Their actions do nothing here and
 * their can-execute checks return false, so the commands stay disabled until a subclass overrides
 * them. Subclasses build the eight default categories with InitializeFileOptions, read patterns
 * back by category name, and merge stored selection settings with the defaults using
 * UpdateSettingsWithMissingOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Models;
using SesamWindManager.Mvvm;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public abstract class FileConfigurationViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Shared with all subclasses; because the field initializer runs in this class's static
        /// constructor, the logger is named after FileConfigurationViewModel even when a subclass
        /// writes to it.
        /// </summary>
        protected static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// These names are the FileOption.Name keys that the pattern lookups below match exactly;
        /// SpecialFileNames is not one of the options built by InitializeFileOptions.
        /// </summary>
        public const string InputFilesName = "InputFiles";
        public const string LoadFilesName = "LoadFiles";
        public const string IntermediateFilesName = "IntermediateFiles";
        public const string BackupFilesName = "BackupFiles";
        public const string LogFilesName = "LogFiles";
        public const string AnalysisResultFilesName = "AnalysisResultFiles";
        public const string PermanentLoadsFilesName = "PermanentLoadsFiles";
        public const string OutputFilesName = "OutputFiles";
        public const string SpecialFileNames = "SpecialFiles";

        /// <summary>
        /// A pattern entry that starts with this prefix, then a space and a name, refers to a
        /// folder rather than to a file pattern, as in "Folder: PileCapacityData".
        /// </summary>
        public const string FolderPatternSpecification = "Folder:";

        private List<FileOption> fileOptions;
        private string information;

        protected FileConfigurationViewModel(SesamWindExtensionSetUp model)
        {
            Model = model;
            // This calls the virtual InitializeInformation from the base constructor, so an
            // override runs before the subclass constructor body and must not depend on state that
            // body sets.
            Initialize();

            // Each can-execute check below returns false in this class, so these commands are
            // disabled unless a subclass overrides both the action and its check.
            SetDefaultFilePatternsCommand = new DelegateCommand(SetDefaultPatterns, CanSetDefaultPatterns);
            SelectAllCommand = new DelegateCommand(SelectAll, CanSelectDeselectAll);
            DeselectAllCommand = new DelegateCommand(DeselectAll, CanSelectDeselectAll);
        }

        private void Initialize()
        {
            InitializeInformation();
        }

        protected virtual void InitializeInformation()
        {
            Information = string.Empty;
        }

        protected virtual void SetDefaultPatterns()
        {
        }

        protected virtual void SelectAll()
        {
        }

        protected virtual void DeselectAll()
        {
        }

        /// <summary>
        /// Returning false keeps SetDefaultFilePatternsCommand disabled in the base class.
        /// </summary>
        protected virtual bool CanSetDefaultPatterns()
        {
            return false;
        }

        protected virtual bool CanSelectDeselectAll()
        {
            return false;
        }

        protected SesamWindExtensionSetUp Model { get; set; }

        public ICommand SetDefaultFilePatternsCommand { get; protected set; }

        public ICommand SelectAllCommand { get; protected set; }

        public ICommand DeselectAllCommand { get; protected set; }

        /// <summary>
        /// Only replacing the whole list raises a notification; adding to or editing the current
        /// list does not.
        /// </summary>
        public List<FileOption> FileOptions
        {
            get => fileOptions;
            set
            {
                fileOptions = value;
                OnPropertyChanged(() => FileOptions);
            }
        }

        public string Information
        {
            get => information;
            set
            {
                information = value;
                OnPropertyChanged(() => Information);
            }
        }

        protected static SelectionSpecification CreateSpecification(string name, bool selected, bool locked)
        {
            return new SelectionSpecification
            {
                Name = name,
                Selected = selected,
                Locked = locked
            };
        }

        /// <summary>
        /// Merges stored settings with the defaults by Name, and returns specToCheck unchanged when
        /// either array is null. Defaults missing from the stored settings are appended as new
        /// copies with their default Selected and Locked values. Items that match take only Locked
        /// from the default and keep the user's Selected. Stored items with no default stay in the
        /// result. Example: stored [A Selected=false Locked=false] with defaults [A true/true, B
        /// true/false] gives [A false/true, B true/false].
        /// </summary>
        protected static SelectionSpecification[] UpdateSettingsWithMissingOptions(SelectionSpecification[] specToCheck, SelectionSpecification[] defaultSpec)
        {
            if (specToCheck == null || defaultSpec == null)
            {
                return specToCheck;
            }

            var spec = specToCheck.ToList();

            foreach (var item in defaultSpec)
            {
                // Only the first item with this name is matched and updated, so any later
                // duplicates keep their old Locked value.
                var matchingItem = spec.FirstOrDefault(x => x.Name == item.Name);

                if (matchingItem == null)
                {
                    var selectionSpecification = new SelectionSpecification
                    {
                        Locked = item.Locked,
                        Name = item.Name,
                        Selected = item.Selected
                    };
                    spec.Add(selectionSpecification);
                }
                else
                {
                    // The list holds the same objects as the input array, so this change is also
                    // seen through specToCheck.
                    matchingItem.Locked = item.Locked;
                }
            }

            return spec.ToArray();
        }

        protected List<FileOption> InitializeFileOptions()
        {
            // Each call builds eight new options with new pattern lists, so one view model's edits
            // never reach another's. Description is display text only, while FilePatterns and
            // FileExcludePatterns drive matching. AnalysisResultFiles and PermanentLoadsFiles
            // share the pattern "*R#.SIN" and are kept apart only by their exclude patterns: the
            // first excludes matches under PermanentLoads\ and the second excludes matches
            // directly in the current folder.
            return new List<FileOption>
            {
                new FileOption
                {
                    Name = InputFilesName,
                    FileType = "Input files",
                    Description = "*T#.FEM, *.inp, *.jnl, *.ssg, *.json",
                    FilePatterns = GetInputFilePatterns(),
                    FileExcludePatterns = new List<string>()
                },
                new FileOption
                {
                    Name = LoadFilesName,
                    FileType = "Load files",
                    Description = "*L#.FEM, *S#.FEM",
                    FilePatterns = new List<string> { "*L#.FEM", "*S#.FEM" },
                    FileExcludePatterns = new List<string>()
                },
                new FileOption
                {
                    Name = IntermediateFilesName,
                    FileType = "Intermediate files",
                    Description = "*.SER, *M#.SIF, temporary Splice/Wasim files, *.mod, *.tmp",
                    FilePatterns = GetIntermediateFilePatterns(),
                    FileExcludePatterns = new List<string>()
                },
                new FileOption
                {
                    Name = BackupFilesName,
                    FileType = "Backup files",
                    Description = "*.bak",
                    FilePatterns = new List<string> { "*.bak" },
                    FileExcludePatterns = new List<string>()
                },
                new FileOption
                {
                    Name = LogFilesName,
                    FileType = "Log files",
                    Description = "*.lis (Wajac, Wasim and Sestra), *.mlg, *.csv, *.tms, *.dmp, *summary_results.txt",
                    FilePatterns = GetLogFilePatterns(),
                    FileExcludePatterns = new List<string>()
                },
                new FileOption
                {
                    Name = AnalysisResultFilesName,
                    FileType = "Analysis result files",
                    Description = "*R#.SIN",
                    FilePatterns = new List<string>{ "*R#.SIN" },
                    FileExcludePatterns =  new List<string>{ "PermanentLoads\\*R#.SIN" },
                },
                new FileOption
                {
                    Name = PermanentLoadsFilesName,
                    FileType = "Permanent loads result files",
                    Description = "PermanentLoads\\*R#.SIN",
                    FilePatterns = new List<string> { "*R#.SIN" },
                    FileExcludePatterns =  new List<string> { ".\\*R#.SIN" }
                },
                new FileOption
                {
                    Name = OutputFilesName,
                    FileType = "Output files",
                    Description = "*F#.SIN, *.lis (Framework and Sesam Core), *.dat, *.ses, *.h5, SCORE.MLG, *.fatdam.zip, *.ulsdam.zip, Pile#CapacityData.txt, *.ps",
                    FilePatterns = GetOutputFilePatterns(),
                    FileExcludePatterns = GetOutputFileExcludeNames()
                }
            };
        }

        /// <summary>
        /// Holds "*T#.FEM_orig" as well, which the Input files description does not show.
        /// </summary>
        private static List<string> GetInputFilePatterns()
        {
            return new List<string>
            {
                "*T#.FEM",
                "*T#.FEM_orig",
                "*.inp",
                "*.jnl",
                "*.ssg",
                "*.json"
            };
        }

        /// <summary>
        /// This list is broader than the Intermediate files description and includes fixed solver
        /// file names and several backup variants.
        /// </summary>
        private static List<string> GetIntermediateFilePatterns()
        {
            return new List<string>
            {
                "*.tmp",
                "*.SER",
                "*M#.SIF",
                "PileSoil.fem",
                "soil.10",
                "soil_70.fem",
                "soil_sesam.fem",
                "Stiffmat.21",
                "Loadvect.20",
                "Framework.mod",
                "Framework.mod.bak",
                "*.dhs",
                "_m21.sif.bak",
                "*.dhs.bak",
                "*.fem.bak",
                "*.info",
                "*.log",
                "*.log2",
                "*.log_inp",
                "*.log_inp.bak",
                "*.log_inp2",
                "*.log_nml",
                "*.log_nml2",
                "*.LIS2",
                "*.frc",
                "*.frc_faux",
                "*.mot",
                "*.mot_acc",
                "*.mot_vel",
                "*.restar",
                "*_loadTransfer*",
                "*.par",
                "*.jou1",
                "*.jou1a",
                "*.jou2",
                "*.jou3",
                "*.jou4",
                "*_snap_HsOutPut",
                "*wave.txt",
                "wave_*.txt"
            };
        }

        /// <summary>
        /// Mostly exact file names rather than wildcards; several of them, such as "Sestra.lis" and
        /// "Gensod.lis.bak", also match the broad "*.lis" and "*.bak" output patterns.
        /// </summary>
        private static List<string> GetLogFilePatterns()
        {
            return new List<string>
            {
                "WAJAC.LIS",
                "Sestra.lis",
                "Sestra.mlg",
                "FOR007",
                "Norsam.mlg",
                "Gensod.lis",
                "Gensod.mlg",
                "Splice.lis",
                "Splice.mlg",
                "Framework.mlg",
                "Framework.mlg.bak",
                "ApplicationsUsed.xml",
                "*_summary_results.txt",
                "*.csv",
                "*.tms",
                "*.dmp",
                "*.log.txt",
                "*_log.txt",
                "*_log.txt.bak",
                "Wajac.lis.bak",
                "Sestra.lis.bak",
                "FOR007.bak",
                "Gensod.lis.bak",
                "Gensod.mlg.bak",
                "Splice.lis.bak",
                "Splice.mlg.bak",
                "Wasim_setup.LIS",
                "Wasim_solve.LIS",
                "Wasim_snapshots.LIS",
                "Wasim_stru.LIS",
                "WADAM*.LIS",
                "poten.LIS",
                "force.LIS",
                "SCORE.MLG",
                "SesamCore_screeningrun1.lis"
            };
        }

        /// <summary>
        /// The broad "*.lis" and "*.bak" entries would also catch log and intermediate files;
        /// GetOutputFileExcludeNames removes the specific ones, so those stay in their own
        /// categories.
        /// </summary>
        private static List<string> GetOutputFilePatterns()
        {
            return new List<string>
            {
                "*.dat",
                "*.ses",
                $"{FolderPatternSpecification} PileCapacityData",
                "Pile#CapacityData.txt",
                "*.lis",
                "*F#.SIN",
                "*.h5",
                "SCORE.MLG",
                "*.fatdam.zip",
                "*.ulsdam.zip",
                "*.bak",
                "*.ps"
            };
        }

        /// <summary>
        /// These are exact names of log and backup files that the broad output patterns would
        /// otherwise match, including the single-letter ".DHS.bak" backups.
        /// </summary>
        private static List<string> GetOutputFileExcludeNames()
        {
            return new List<string>
            {
                "WAJAC.LIS",
                "Sestra.lis",
                "Gensod.lis",
                "Splice.lis",
                "Wajac.lis.bak",
                "Sestra.lis.bak",
                "Framework.mod.bak",
                "Framework.mlg.bak",
                "FOR007.bak",
                "*_log.txt.bak",
                "_m21.sif.bak",
                "*.dhs.bak",
                "PileSoil.fem.bak",
                "Soil_70.fem.bak",
                "Soil_sesam.fem.bak",
                "Gensod.lis.bak",
                "Gensod.mlg.bak",
                "Splice.lis.bak",
                "Splice.mlg.bak",
                "C.DHS.bak",
                "D.DHS.bak",
                "E.DHS.bak",
                "F.DHS.bak",
                "G.DHS.bak",
                "H.DHS.bak",
                "K.DHS.bak",
                "L.DHS.bak",
                "R.DHS.bak",
                "S.DHS.bak"
            };
        }

        /// <summary>
        /// Not used by InitializeFileOptions; "ApplicationsUsed.xml" is also one of the log file
        /// patterns.
        /// </summary>
        protected static List<string> GetSpecialFilePatterns()
        {
            return new List<string> { "ApplicationsUsed.xml" };
        }

        /// <summary>
        /// Maps each requested category name to that option's own pattern list, the same list
        /// object rather than a copy, so changes through the result change FileOptions. When
        /// FileOptions is null the result is empty. Single throws when a name matches no option or
        /// more than one, and Add throws when fileTypeNames contains the same name twice. Example:
        /// ["BackupFiles"] after InitializeFileOptions gives {"BackupFiles": ["*.bak"]}.
        /// </summary>
        protected Dictionary<string, List<string>> GetFilePatternsForFileTypeNames(List<string> fileTypeNames)
        {
            var filePatterns = new Dictionary<string, List<string>>();

            if (FileOptions != null)
            {
                foreach (var fileType in fileTypeNames)
                {
                    filePatterns.Add(fileType, FileOptions
                        .Single(f => f.Name == fileType)
                        .FilePatterns);
                }
            }

            return filePatterns;
        }

        /// <summary>
        /// Works like GetFilePatternsForFileTypeNames, with the same null, missing-name and
        /// duplicate-name behaviour, but returns the exclude lists; for ["PermanentLoadsFiles"] the
        /// result is {"PermanentLoadsFiles": [".\\*R#.SIN"]}.
        /// </summary>
        protected Dictionary<string, List<string>> GetFileExcludePatternsForFileTypeNames(List<string> fileTypeNames)
        {
            var filePatterns = new Dictionary<string, List<string>>();

            if (FileOptions != null)
            {
                foreach (var fileType in fileTypeNames)
                {
                    filePatterns.Add(fileType, FileOptions
                        .Single(f => f.Name == fileType)
                        .FileExcludePatterns);
                }
            }

            return filePatterns;
        }
    }
}
