using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using OBBEBEX.One.TaskExecution;
using GALDALOR.Sesam.Wind.ExecutionModel;
using ExecutionModel = OBBEBEX.One.TaskExecution.ExecutionModel;

namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// Shared state for conversion windows: clamped parallelism, a progress counter, cancellation
    /// of running jobs, and turning job events into status text.
    /// </summary>
    public abstract class ConverterBaseViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Gets the global default maximum number of parallel conversions, which is
        /// twice the number of CPU cores or virtual processors
        /// </summary>
        public int AbsoluteMaxNumberOfParallelConversions => System.Environment.ProcessorCount * 2;

        /// <summary>
        /// Gets or sets the maximum number of parallel conversions for Bladed reader and HAWC2 converter tasks.
        /// The valid value is in the range from 1 to AbsoluteMaxNumberOfParallelConversions. If the given value is outside,
        /// it is adjusted to be in range.
        /// </summary>
        public int MaxNumberOfParallelConversions
        {
            get
            {
                return _maxNumberOfParallelConversions;
            }
            set
            {
                // Returning early here means a repeated out-of-range value leaves the info text as
                // it is.
                if (_maxNumberOfParallelConversions == value)
                {//no change
                    return;
                }
                // A value outside 1..AbsoluteMax is clamped and the info text is made visible,
                // while a valid value hides it again; the clamped value is then raised so the
                // bound control shows what was actually stored.
                if (value < 1)
                {
                    _maxNumberOfParallelConversions = 1;
                    ShowMaxNumberOfParallelConversionsInfoText = Visibility.Visible;
                }
                else if (value > AbsoluteMaxNumberOfParallelConversions)
                {
                    _maxNumberOfParallelConversions = AbsoluteMaxNumberOfParallelConversions;
                    ShowMaxNumberOfParallelConversionsInfoText = Visibility.Visible;
                }
                else
                {
                    _maxNumberOfParallelConversions = value;
                    ShowMaxNumberOfParallelConversionsInfoText = Visibility.Collapsed;
                }
                OnPropertyChanged(() => MaxNumberOfParallelConversions);
            }
        }

        /// <summary>
        /// Gets or sets the property for whether to show information text that the set value is automatically
        /// reset.
        /// </summary>
        public Visibility ShowMaxNumberOfParallelConversionsInfoText
        {
            get
            {
                return _maxNumberOfParallelConversionsVisibility;
            }
            set
            {
                if (_maxNumberOfParallelConversionsVisibility == value)
                {
                    return;
                }
                _maxNumberOfParallelConversionsVisibility = value;
                OnPropertyChanged(() => ShowMaxNumberOfParallelConversionsInfoText);
            }
        }

        /// <summary>
        /// Gets the information text that inputted value is reset with valid value.
        /// </summary>
        public string MaxNumberOfParallelConversionsInfoText => $"Automatically reset to a value in the range of 1 to {AbsoluteMaxNumberOfParallelConversions}";

        /// <summary>
        /// Gets or sets the command to cancel currently running conversions
        /// </summary>
        public ICommand CancelConversionsCommand { get; set; }

        /// <summary>
        /// Determines whether <see cref="CancelConversionsCommand"/> can be run.
        /// Returns True if <see cref="IsConverting"/> is true
        /// </summary>
        /// <returns>True if <see cref="CancelConversionsCommand"/> can be executed, false otherwise</returns>
        public bool CanRunCancelConversionsCommand()
        {
            return IsConverting;
        }

        /// <summary>
        /// Cancels all currently running conversion jobs
        /// </summary>
        public void CancelConversions()
        {
            // Every job is cancelled before the holder is cleared, so no running job is dropped
            // from tracking while it is still active.
            foreach (WindAnalysisJob job in TasksInExecution.Values)
            {
                job.Cancel();
            }

            TasksInExecution.Clear();
        }

        public bool IsConverting
        {
            get => _isConverting;
            set
            {
                if (_isConverting == value)
                {
                    return;
                }

                _isConverting = value;
                OnPropertyChanged(() => IsConverting);
            }
        }

        /// <summary>
        /// Reset progress bar.
        /// </summary>
        /// <param name="maxValue">Maximum value of progress</param>
        public void ResetProgressBar(int maxValue)
        {
            // Call this before starting a batch so the counter begins at zero against the new
            // total.
            NumberOfFilesToConvert = maxValue;
            NumberOfFilesConverted = 0;
        }

        /// <summary>
        /// Gets or sets number of files converted.
        /// </summary>
        public int NumberOfFilesConverted
        {
            get
            {
                return _numberOfFilesConverted;
            }

            set
            {
                if (_numberOfFilesConverted == value)
                {
                    return;
                }
                _numberOfFilesConverted = value;
                OnPropertyChanged(() => NumberOfFilesConverted);
            }
        }

        public int NumberOfFilesToConvert
        {
            get
            {
                return _numberOfFilesToConvert;
            }

            set
            {
                if (_numberOfFilesToConvert == value)
                {
                    return;
                }
                _numberOfFilesToConvert = value;
                OnPropertyChanged(() => NumberOfFilesToConvert);
            }
        }

        /// <summary>
        /// Maps a job event to a status verb and advances the progress counter on every terminal
        /// event, counting Failed, Completed, Aborted, Suspended and Canceled alike. Started does
        /// not count.
        /// </summary>
        internal bool SetEventTypeInStatusText(TaskExecutionEvent taskExecutionEvent, out string statusText)
        {
            // Canceled counts toward progress but leaves the text empty, and a missing status
            // event also leaves it empty; the next step skips an empty text, so neither produces a
            // message.
            statusText = string.Empty;

            if (taskExecutionEvent.TaskStatusEvent == null)
            {
                // Every path returns true, so callers cannot use the return value to tell whether
                // an event was recognised.
                return true;
            }

            switch (taskExecutionEvent.TaskStatusEvent.EventType)
            {
                case ExecutionModel.TaskProgressEventType.TaskStarted:

                    statusText += "started";
                    break;

                case ExecutionModel.TaskProgressEventType.TaskFaulted:

                    statusText += "failed";
                    NumberOfFilesConverted++;
                    break;

                case ExecutionModel.TaskProgressEventType.TaskCompleted:

                    statusText += "completed";
                    NumberOfFilesConverted++;
                    break;

                case ExecutionModel.TaskProgressEventType.TaskAborted:

                    statusText += "aborted";
                    NumberOfFilesConverted++;
                    break;

                case ExecutionModel.TaskProgressEventType.TaskSuspended:

                    statusText += "suspended";
                    NumberOfFilesConverted++;
                    break;

                case ExecutionModel.TaskProgressEventType.Canceled:

                    NumberOfFilesConverted++;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the sender is not a job or when its id was never registered in
        /// JobsDictionary.
        /// </summary>
        internal SesamWindLoadcase GetLc(object sender)
        {
            if (!(sender is WindAnalysisJob job))
            {
                return null;
            }

            return JobsDictionary.TryGetValue(job.JobId, out var lc) ? lc : null;
        }

        /// <summary>
        /// Builds the final status line; an empty text from SetEventTypeInStatusText ends the work
        /// here and no message is written.
        /// </summary>
        internal static void SetActualStatusBasedOnExecutionEvent(
            object sender, 
            ref string statusText, 
            TaskExecutionEvent taskExecutionEvent, 
            string extraText)
        {
            if (statusText == null || statusText == @"")
            {
                return;
            }

            if (sender is WindAnalysisJob job)
            {
                try
                {
                    // For a failure, the verb-based text built here is replaced as a whole by the
                    // combination's own job status, so extraText does not appear in failure
                    // messages.
                    statusText = "Conversion " + statusText + ": " + extraText;

                    //if this is a failure message, overwrite statusText with more detailed information
                    if (taskExecutionEvent.TaskStatusEvent?.EventType == ExecutionModel.TaskProgressEventType.TaskFaulted)
                    {
                        statusText = job.Combination.JobStatus;
                    }
                }
                catch (System.Exception)
                {
                    statusText += " (status text not available)";
                }

                // The event's own message is put in front of whichever text was chosen above.
                if (!string.IsNullOrEmpty(taskExecutionEvent.Message))
                {
                    statusText = taskExecutionEvent.Message + " " + statusText;
                }
            }
            else
            {
                // A sender that is not a job gets a raw pipe-separated dump of the event fields.
                statusText = $@"{taskExecutionEvent.JobState} | {taskExecutionEvent.JobId} | {taskExecutionEvent.Message} | {taskExecutionEvent.ErrorInfo}";
            }
        }

        internal MainWindowViewModel.TasksInExecutionHolder TasksInExecution { get; } = new MainWindowViewModel.TasksInExecutionHolder();

        private int _maxNumberOfParallelConversions;
        private Visibility _maxNumberOfParallelConversionsVisibility;
        private bool _isConverting;
        private int _numberOfFilesConverted;
        private int _numberOfFilesToConvert;

        /// <summary>
        /// Keyed by job id; GetLc resolves the load case of an incoming job event through this map.
        /// </summary>
        internal readonly Dictionary<string, SesamWindLoadcase> JobsDictionary = new Dictionary<string, SesamWindLoadcase>();
    }
}
