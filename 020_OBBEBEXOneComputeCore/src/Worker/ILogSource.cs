/*
 * Contract for types that expose a settable logger.
 */
using OBBEBEX.One.Compute.Core.ServiceContracts;

namespace OBBEBEX.One.Compute.Core.Worker
{
    public interface ILogSource
    {
        ILogger Logger { get; set; }
    }
}
