namespace SesamWindManager.Mvvm
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an asynchronous method. While the method runs the command cannot run a
    /// second time. An exception from the method is rethrown on the calling (UI) thread.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<object, CancellationToken, Task> execute;
        private readonly Func<object, bool> canExecute;
        private bool isExecuting;

        /// <param name="execute">The method run by the command.</param>
        /// <param name="canExecute">Tells whether the command can run; without it the command can always run.</param>
        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            this.execute = (_, _) => execute();
            this.canExecute = canExecute == null ? null : _ => canExecute();
        }

        /// <param name="execute">The method run by the command, given the command parameter.</param>
        /// <param name="canExecute">Tells whether the command can run for a parameter; without it the command can always run.</param>
        public AsyncCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
        {
            if (execute == null) throw new ArgumentNullException(nameof(execute));
            this.execute = (parameter, _) => execute(parameter);
            this.canExecute = canExecute;
        }

        /// <inheritdoc />
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <inheritdoc />
        public bool CanExecute()
        {
            return CanExecute(null);
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter)
        {
            return !isExecuting && (canExecute == null || canExecute(parameter));
        }

        /// <inheritdoc />
        public Task ExecuteAsync()
        {
            return ExecuteAsync(null, CancellationToken.None);
        }

        /// <inheritdoc />
        public Task ExecuteAsync(CancellationToken cancellationToken)
        {
            return ExecuteAsync(null, cancellationToken);
        }

        /// <inheritdoc />
        public Task ExecuteAsync(object parameter)
        {
            return ExecuteAsync(parameter, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task ExecuteAsync(object parameter, CancellationToken cancellationToken)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            try
            {
                isExecuting = true;
                CommandManager.InvalidateRequerySuggested();
                await execute(parameter, cancellationToken);
            }
            finally
            {
                isExecuting = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <inheritdoc />
        async void ICommand.Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }
    }
}
