using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ComponentModel;

namespace SesamWindManager.Models
{
    /// <summary>
    /// Class <see cref="ConvertFileListItem"/> defines an item in the conversion file list found on the
    /// Convert and Import (C/I) page.
    /// </summary>
    public class ConvertFileListItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Constructor for <see cref="ConvertFileListItem"/>.
        /// </summary>
        public ConvertFileListItem()
        {
        }

        /// <summary>
        /// Raise property change.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed</param>
        private void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the check and the call cannot cause a null dereference.
            PropertyChangedEventHandler propertyChanged =  PropertyChanged;

            // With no subscribers nothing is raised; the item still updates its field.
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets or sets whether the given list item is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get => isSelectedField;
            set
            {
                // The event is raised even when the value is unchanged, so bound views refresh on
                // every assignment.
                isSelectedField = value;
                this.RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets or sets the file name associated with the given list item.
        /// </summary>
        public string                FileName
        {
            get => fileNameField;
            set
            {
                fileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Gets the file name associated with the given list item (without path).
        /// </summary>
        public string                FileNameOnly
        {
            // FileNameOnly raises no change of its own, so a view bound to it does not refresh
            // when FileName changes. The default "None" yields "None".
            get => Path.GetFileName(fileNameField);
        }

        /// <summary>
        /// Gets or sets the file status associated with the given list item.
        /// </summary>
        public string                FileStatus
        {
            get => fileStatusField;
            set
            {
                fileStatusField = value;
                this.RaisePropertyChanged("FileStatus");
            }
        }

        /// <summary>
        /// Gets or sets the file status color.
        /// </summary>
        public string                FileStatusTextColor
        {
            get => fileStatusColor;
            set
            {
                fileStatusColor = value;
                this.RaisePropertyChanged("FileStatusTextColor");
            }
        }

        #region Private Member Data

        /// <summary>
        /// New items start selected, so a freshly added file is included unless the user clears it.
        /// </summary>
        private bool                isSelectedField     = true;
        private string              fileNameField       = "None";
        private string              fileStatusField     = "";
        /// <summary>
        /// The colour is a string, so any value a binding can convert is accepted; the default is
        /// "BLACK".
        /// </summary>
        private string              fileStatusColor     = "BLACK";

        #endregion

        /// <summary>
        /// Event handler used to capture property change.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
