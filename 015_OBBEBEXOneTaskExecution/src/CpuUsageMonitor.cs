/*
 * Holds a process and the machine's processor count; it computes and exposes nothing else.
 */
using System;
using System.Diagnostics;

namespace OBBEBEX.One.TaskExecution
{
    public class CpuUsageMonitor
    {
        Process _process;
        int nProcessors;

        public CpuUsageMonitor(Process p)
        {
            this._process = p;
            this.nProcessors = Environment.ProcessorCount;
        }
    }
}
