/*
 * Backs a progress window with a bindable range, value, title and information text. It asks the
 * window to close by raising OnCloseProgressRequired, so it holds no window reference. The
 * parameterless constructor keeps the defaults: value 50 in a range of 0 to 100, with both texts
 * reading Loading workspace.
 */
using System;

namespace SesamWindManager.ViewModel
{
    public class ProgressViewModel : ScalableBaseViewModel
    {
        public event EventHandler OnCloseProgressRequired;

        public ProgressViewModel()
        {
        }

        /// <summary>
        /// The value starts at the minimum; values are stored as given, with no checking that
        /// minValue is below maxValue and no clamping to the range.
        /// </summary>
        public ProgressViewModel(int minValue, int maxValue, string title, string information)
        {
            MinimumProgressValue = minValue;
            MaximumProgressValue = maxValue;
            ProgressValue = minValue;
            WindowTitle = title;
            Information = information;
        }

        int progressValue = 50;
        public int ProgressValue
        {
            get => progressValue;
            set
            {
                // Unlike the other setters, an unchanged value raises no notification, so repeated
                // reports of the same progress cause no view update.
                if (progressValue == value)
                {
                    return;
                }

                progressValue = value;
                OnPropertyChanged(()=>ProgressValue);
            }
        }

        int minimumProgressValue;
        public int MinimumProgressValue
        {
            get => minimumProgressValue;
            set
            {
                minimumProgressValue = value;
                OnPropertyChanged(()=>MinimumProgressValue);
            }
        }

        int maximumProgressValue = 100;
        public int MaximumProgressValue
        {
            get => maximumProgressValue;
            set
            {
                maximumProgressValue = value;
                OnPropertyChanged(() => MaximumProgressValue);
            }
        }

        string windowTitle = "Loading workspace";
        public string WindowTitle
        {
            get => windowTitle;
            set
            {
                windowTitle = value;
                OnPropertyChanged(()=>WindowTitle);
            }
        }

        string information = "Loading workspace";
        public string Information
        {
            get => information;
            set
            {
                information = value;
                OnPropertyChanged(()=>Information);
            }
        }

       public void CloseProgressWindow()
        {
            // The event args are null rather than EventArgs.Empty; with no subscriber the call
            // does nothing.
            OnCloseProgressRequired?.Invoke(this, null);
        }
    }
}
