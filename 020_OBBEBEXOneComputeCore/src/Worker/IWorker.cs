using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;

namespace OBBEBEX.One.Compute.Core.Worker
{
    /// <summary>
    /// Each worker implements this interface to tell the system how to execute the worker. Examples of workers are ComponentExecutors, DataMergers and HttpClientWorkers.
    /// </summary>
    public interface IWorker : ILogSource
    {
        /// <summary>
        /// The result is an untyped object; the generic interface below narrows input and output
        /// types for implementers.
        /// </summary>
        Task<object> ExecuteAsync(
            IWorkerExecutionStatusNotificationService workerExecutionStatusNotificationService,
            IWorkUnit workInstance,
            IEnumerable<Result> dependencyResults);
    }

    /// <summary>
    /// This interface serves two purposes: No matter what type the IWorker is the ExecuteAsync method always takes an IWorkUnit
    /// and an IEnumerable of Result, and as a consequence it also returns an object.
    /// 
    /// And it ensures proper parameter and return type when calling the method on an instance, instead of casting the object to the correct type.
    /// </summary>
    public interface IWorker<TIn, TOut> : IWorker
        where TIn : class
        where TOut : class
    {
    }
}
