/*
 * Wraps one Bladed result file for a selectable list and decides, once in the constructor, whether
 * it can be converted. The checks run in a fixed order: binary format, length, beam count and
 * then, only when the line-loads feature is on, the two companion files. The first failed check
 * sets its message and stops. Only a file that passes every check ends up selected, with status
 * "OK" and the OK colour. Each setter raises PropertyChanged under its own property name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SesamWindManager.Telemetry;
using MELVENIX.Sesam.Wind.Helpers.Feature;
using MELVENIX.Sesam.Wind.Helpers.File;
using OneDesign = MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using OBBEBEX.One.TaskExecution;

namespace SesamWindManager.ViewModel
{
    public class BladedFileListItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Read straight from the wrapped file and not from the constructor's checks, so it is
        /// independent of FileStatus.
        /// </summary>
        public bool Convertible => _bladedFile.Convertible;

        public bool IsSelected
        {
            get => _isSelectedField;
            set
            {
                _isSelectedField = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public string FileName
        {
            get => _fileNameField;
            set
            {
                _fileNameField = value;
                RaisePropertyChanged("FileName");
            }
        }

        public string FileStatus
        {
            get => _fileStatusField;
            set
            {
                _fileStatusField = value;
                RaisePropertyChanged("FileStatus");
            }
        }

        public string FileStatusTextColor
        {
            get => _fileStatusColor;
            set
            {
                _fileStatusColor = value;
                RaisePropertyChanged("FileStatusTextColor");
            }
        }

        /// <summary>
        /// The item starts unselected and in the error colour, so every early return below leaves a
        /// failed file unselected and red without further assignments.
        /// </summary>
        public BladedFileListItem(BladedFile bladedFile)
        {
            _bladedFile = bladedFile;
            // The companion file names below are derived from this name.
            FileName = bladedFile.BladedResultFile;
            IsSelected = false;
            FileStatusTextColor = OneDesign.Colors.ErrorColor;

            if (!bladedFile.Binary)
            {
                FileStatus = "File is not in binary format and cannot be converted.";
                return;
            }

            if (!bladedFile.HasCorrectLength)
            {
                FileStatus = "Does not have correct length.";
                return;
            }

            if (!bladedFile.HasCorrectAmountOfBeams)
            {
                FileStatus = "Does not have right amount of beams length.";
                return;
            }

            // With the feature on, files with extensions $LI and $LE must also exist in FilePath.
            // For example, a result file "case1.$41" needs "case1.$LI" and "case1.$LE".
            if (Features.IncludeBladedLineLoads)
            {
                List<string> linefiles = new List<string>
                {
                    Path.ChangeExtension(bladedFile.BladedResultFile, "$LI"),
                    Path.ChangeExtension(bladedFile.BladedResultFile, "$LE")
                };
                // The loop returns at the first missing file, so only one name is reported even
                // when both are absent.
                foreach (string file in linefiles.Where(file => !File.Exists(Path.Combine(bladedFile.FilePath, file))))
                {
                    FileStatus = $"File does not exist: {file}";
                    return;
                }
            }

            /*
             * since this has finally been called, this file must be OK
             */
            FileStatus = "OK";
            // This is the only place an item becomes selected.
            IsSelected = true;
            FileStatusTextColor = OneDesign.Colors.OKColor;
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers cannot be attached during construction, so the setters called from the
        /// constructor raise to nobody.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// These initial values are all overwritten by the constructor through the setters. For
        /// example, _isSelectedField never keeps true unless every check passes.
        /// </summary>
        private string _fileNameField = @"None";
        private string _fileStatusColor = @"BLACK";
        private string _fileStatusField = "";
        private bool _isSelectedField = true;
        private readonly BladedFile _bladedFile;
    }
}
