using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.Core.ServiceContracts
{
    /// <summary>
    /// Logs messages of three levels, each tagged with its source.
    /// </summary>
    public interface ILogger
    {
        void LogError(string source, string message);

        Task LogErrorAsync(string source, string message);

        void LogWarning(string source, string message);

        Task LogWarningAsync(string source, string message);

        void LogInformation(string source, string message);

        Task LogInformationAsync(string source, string message);
    }
}
