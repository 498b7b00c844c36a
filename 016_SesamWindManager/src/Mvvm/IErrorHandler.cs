namespace SesamWindManager.Mvvm
{
    using System;

    /// <summary>
    /// Defines a type that can be used by an <see cref="IAsyncCommand"/> to handle any
    /// unhandled exceptions that occur while async methods of IAsyncCommand are being executed.
    /// </summary>
    public interface IErrorHandler
    {
        /// <summary>
        /// Defines a method to be called when an error occurs.
        /// </summary>
        /// <param name="ex">The unhandled exception.</param>
        void HandleError(Exception ex);
    }
}
