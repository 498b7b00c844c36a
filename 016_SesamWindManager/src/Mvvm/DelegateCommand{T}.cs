namespace SesamWindManager.Mvvm
{
    using System;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an action with a parameter of type <typeparamref name="T"/>. A
    /// parameter given as text is converted to <typeparamref name="T"/>; any other parameter that
    /// is not a <typeparamref name="T"/> (for example a null from an unset CommandParameter) is
    /// passed on as default(T).
    /// </summary>
    /// <typeparam name="T">The type of the command parameter.</typeparam>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        /// <param name="execute">The action run by the command.</param>
        /// <param name="canExecute">Tells whether the command can run; without it the command can always run.</param>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        /// <inheritdoc />
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Cast(parameter));
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            execute(Cast(parameter));
        }

        private static T Cast(object parameter)
        {
            // A CommandParameter written in XAML arrives as text, such as "True" for a bool.
            if (parameter is string text && typeof(T) != typeof(string) && typeof(T) != typeof(object))
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
            }

            return parameter is T value ? value : default;
        }
    }
}
