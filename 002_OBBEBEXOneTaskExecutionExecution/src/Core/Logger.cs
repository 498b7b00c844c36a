/*
 * Holds one process-wide ILogger that Initialize sets. LogError forwards to it and drops messages
 * silently until a non-null logger has been set.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel.Core
{
    using Weldetec.TaskExecution;

    public static class Logger
    {
        private static ILogger logger;

        public static void Initialize(ILogger log)
        {
            logger = log;
        }

        public static void LogError(string message)
        {
            if (logger != null)
                logger.LogError(message);
        }
    }
}
