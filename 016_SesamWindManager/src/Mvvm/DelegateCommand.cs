namespace SesamWindManager.Mvvm
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an action without parameter. Whether it can run is asked again
    /// whenever WPF re-queries its commands (<see cref="CommandManager.RequerySuggested"/>).
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        /// <param name="execute">The action run by the command.</param>
        /// <param name="canExecute">Tells whether the command can run; without it the command can always run.</param>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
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
            return canExecute == null || canExecute();
        }

        /// <inheritdoc />
        public void Execute(object parameter)
        {
            execute();
        }
    }
}
