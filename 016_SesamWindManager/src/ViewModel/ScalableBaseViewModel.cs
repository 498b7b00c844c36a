/*
 * Gives each derived view model a WindowScaleFactor stored directly in the application's saved
 * settings, plus a helper that turns a flag into Visible or Collapsed.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using MELVENIX.Sesam.Wind.Helpers.Math;
using SesamWindManager.Mvvm;

namespace SesamWindManager.ViewModel
{
    public abstract class ScalableBaseViewModel : NotifyPropertyChangedBase
    {
        public double WindowScaleFactor
        {   
            get => Properties.Settings.Default.WindowScaleFactor;
            set
            {
                // Values within 1e-13 of each other count as equal, so only a real change saves
                // the settings and notifies. Other instances share the value but are not notified.
                if (!Basics.NearlyEqual(Properties.Settings.Default.WindowScaleFactor,value,1e-13))
                {
                    Properties.Settings.Default.WindowScaleFactor = value;
                    Properties.Settings.Default.Save();
                    OnPropertyChanged(() => WindowScaleFactor);
                }
            }
        }

        public static Visibility BooleanToVisibility(bool visible = true)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
