namespace SesamWindManager.Mvvm
{
    using System.Threading;
    using System.Threading.Tasks;

    using System.Windows.Input;

    /// <summary>
    /// An asynchronous version of <see cref="ICommand"/>.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        /// <summary>
        /// Determines whether the command can execute in its current state.
        /// </summary>
        /// <returns><b>True</b> if this command can be executed; <b>false</b> otherwise.</returns>
        bool CanExecute();

        /// <summary>
        /// Defines the asynchronous method to be called when the command is invoked.
        /// </summary>
        /// <returns>An awaitable returning nothing, as this command works asynchronously and returns no results.</returns>
        Task ExecuteAsync();

        /// <summary>
        /// Defines the asynchronous method to be called when the command is invoked.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token, to be used to cancel the execute operation.</param>
        /// <returns>An awaitable returning nothing, as this command works asynchronously and returns no results.</returns>
        Task ExecuteAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Defines the asynchronous method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.</param>
        /// <returns>An awaitable returning nothing, as this command works asynchronously and returns no results.</returns>
        Task ExecuteAsync(object parameter);

        /// <summary>
        /// Defines the asynchronous method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.</param>
        /// <param name="cancellationToken">Cancellation token, to be used to cancel the execute operation.</param>
        /// <returns>An awaitable returning nothing, as this command works asynchronously and returns no results.</returns>
        Task ExecuteAsync(object parameter, CancellationToken cancellationToken);
    }
}
