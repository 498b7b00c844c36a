using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Automation.Peers;

namespace SesamWindManager.Models
{
    /// <summary>
    /// Class <see cref="FileOption"/> describes a possible Import/Export option available in the Convert and Import page.
    /// </summary>
    public class FileOption : SesamWindManager.Mvvm.NotifyPropertyChangedBase
    {
        /// <summary>
        /// The name of this file option that will be displayed in the user interface.
        /// </summary>
        public string                       Name
        {
            // Name raises no change notification, unlike the other init properties.
            get; init;
        }

        private  string                     fileType;

        /// <summary>
        /// The file type of this file option.
        /// </summary>
        public string                       FileType
        {
            get => fileType;
            // Init accessors run only during object initialisation, so these notifications fire
            // before any view can have subscribed.
            init
            {
                fileType = value;
                // The expression form lets the base class take the property name from the lambda
                // instead of a string literal.
                OnPropertyChanged(() => FileType);
            }
        }

        private bool                        canModifyLocal      = false;

        /// <summary>
        /// Indicating whether radio button for local options can be modified.
        /// </summary>
        public bool                         CanModifyLocal
        {
            get => canModifyLocal;
            // The local and cloud flags are independent; nothing here keeps CanModifyLocal
            // consistent with LocalOption or the cloud pair.
            set
            {
                canModifyLocal = value;
                OnPropertyChanged(() => CanModifyLocal);
            }
        }

        private bool                        cloudOption         = false;
        /// <summary>
        /// Indicating whether this file option is available in the cloud.
        /// </summary>
        public bool                         CloudOption
        {
            get => cloudOption;
            set
            {
                cloudOption = value;
                OnPropertyChanged(() => CloudOption);
            }
        }

        private bool canModifyCloud = false;
        /// <summary>
        /// Indicating whether radio button for cloud options can be modified.
        /// </summary>
        public bool CanModifyCloud
        {
            get => canModifyCloud;
            set
            {
                canModifyCloud = value;
                OnPropertyChanged(() => CanModifyCloud);
            }
        }

        private bool localOption = false;
        /// <summary>
        /// Indicating whether this file option is available when running locally.
        /// </summary>
        public bool                         LocalOption
        {
            get => localOption;
            set
            {
                localOption = value;
                OnPropertyChanged(() => LocalOption);
            }
        }

        /// <summary>
        /// Defaults to true, so an option counts as having a file type unless it is set to false at
        /// creation.
        /// </summary>
        private bool                        isFileType  = true;

        /// <summary>
        /// Indicates whether this file option have file type or not.
        /// </summary>
        public bool                         IsFileType
        {
            get => isFileType;
            init
            {
                isFileType = value;
                OnPropertyChanged(() => IsFileType);
            }
        }

        /// <summary>
        /// Left null when not given in the initialiser, so callers must handle a missing pattern
        /// list.
        /// </summary>
        private List<string>            filePatterns;

        /// <summary>
        /// The file patterns that will be used when searching for files.
        /// </summary>
        public List<string>                 FilePatterns
        {
            get => filePatterns;
            init
            {
                // The list is stored by reference, so later changes to the caller's list show here
                // without any notification.
                filePatterns = value;
                OnPropertyChanged(() => FilePatterns);
            }
        }

        /// <summary>
        /// Like FilePatterns, this stays null unless initialised, and changes to the list's
        /// contents raise no event.
        /// </summary>
        private List<string>            fileExcludePatterns;

        /// <summary>
        /// The file patterns that will be used when searching to exclude files.
        /// </summary>
        public List<string>                 FileExcludePatterns
        {
            get => fileExcludePatterns;
            init
            {
                fileExcludePatterns = value;
                OnPropertyChanged(() => FileExcludePatterns);
            }
        }

        private string                      description;

        /// <summary>
        /// The description that will be displayed for this file option in the user interface.
        /// </summary>
        public string                       Description
        {
            get => description;
            init
            {
                description = value;
                OnPropertyChanged(() => Description);
            }
        }
    }
}
