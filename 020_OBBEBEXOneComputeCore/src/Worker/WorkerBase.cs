/*
 * Base classes for workers. The typed WorkerBase seals ExecuteAsync: it reads a TIn input from the
 * work unit using the context from GetSerializationContext and rejects a missing input. It then
 * hands the input to ProcessAsync and returns its TOut as an object. Errors are written to the
 * console and to the optional Logger, then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.Serialization;
using OBBEBEX.One.Compute.Core.ServiceContracts;

namespace OBBEBEX.One.Compute.Core.Worker
{
    public abstract class WorkerBase : IWorker
    {
        public ILogger Logger { get; set; }

        public abstract Task<object> ExecuteAsync(IWorkerExecutionStatusNotificationService workerExecutionStatusNotificationService, IWorkUnit workUnit,
            IEnumerable<Result> dependencyResults);

        /// <summary>
        /// The logger may be null, which is why callers here use ?. before logging.
        /// </summary>
        protected ILogger GetLogger() => Logger;
    }

    public abstract class WorkerBase<TIn, TOut> : WorkerBase
        where TIn : class
        where TOut : class
    {
        public sealed override async Task<object> ExecuteAsync(
            IWorkerExecutionStatusNotificationService workerExecutionStatusNotificationService,
            IWorkUnit workUnit,
            IEnumerable<Result> dependencyResults)
        {
            // GetSerializationContext returns null unless it is overridden, so GetInput then
            // receives null.
            TIn input = workUnit.GetInput<TIn>(GetSerializationContext());
            if (input == null)
            {
                string message = "WorkUnit does not contain any input of type " + typeof(TIn).Name;
                // The log call is not awaited; the exception is thrown straight after.
                GetLogger()?.LogErrorAsync(GetWorkerName(), message);
                throw new ArgumentException(message, nameof(workUnit));
            }

            try
            {
                return await ProcessAsync(workerExecutionStatusNotificationService, input, dependencyResults);
            }
            catch (Exception ex)
            {
                string message = "Exception caught when executing " + GetWorkerName() + ": " + ex.Message + ".";

                Console.WriteLine(message);
                GetLogger()?.LogErrorAsync(GetWorkerName(), message);

                // The bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        protected virtual string GetWorkerName()
        {
            return GetType().FullName ?? "";
        }

        protected abstract Task<TOut> ProcessAsync(IWorkerExecutionStatusNotificationService workerExecutionStatusNotificationService, TIn input, IEnumerable<IResult> dependencyResult);

        protected virtual ISerializationContext GetSerializationContext()
        {
            return null;
        }
    }
}
