/*
 * Exposes a service's URL and an asynchronous way to stop it.
 */
namespace MELVENIX.Sesam.Core.API.Client;

    public interface IServiceReference : IDisposable
    {
        string Url { get; }

        Task StopService();
    }
