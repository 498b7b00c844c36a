/*
 * Tracks launched task processor processes and shuts them down on request. StopProcessors goes
 * through the static Default instance and does nothing if none exists. Stopping kills each tracked
 * process that is still running.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Weldetec;
using OBBEBEX.One.TaskExecution;

namespace GALDALOR.BRIX.TaskExecution.Hosting.WAS
{
    public class TaskProcessorManager
    {
        internal class ProcessorInfo
        {
            public string Name { get; set; }
            public Process Process { get; set; }
            public string EndPointAddress { get; set; }
            public int NumberOfProcessors { get; set; }
            public string AssemblyFolder { get; set; }
        }

        private List<ProcessorInfo> _processors;
        private static TaskProcessorManager _taskProcessorManager;
        static TaskProcessorManager()
        {
        }

        public static TaskProcessorManager Default => _taskProcessorManager; 

        public static void StopProcessors()
        {
            if (_taskProcessorManager != null)
                _taskProcessorManager._Stop();
        }
        private void _Stop()
        {
            // _processors must be non-null whenever the instance exists; processes that have
            // already exited are skipped.
            foreach (var p in _processors)
            {
                if (!p.Process.HasExited)
                    p.Process.Kill();
            }
        }
    }
}
