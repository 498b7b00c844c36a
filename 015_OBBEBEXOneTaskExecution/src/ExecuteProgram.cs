/*
 * Runs an external program as a task step. ExecuteTask starts the process from Program, Arguments
 * and WorkingDirectory, then polls it once a second until it exits. On each poll it applies any
 * priority override from the context, lets the context suspend or abort, and now and then reads a
 * progress value from a time.info file in the working directory. PostProgress and PostOtherMessage
 * wrap text in TaskExecutionEvent objects and hand them to PostMessage, which forwards them over
 * the job's connection only when the context is a job context. A nonzero exit code ends the task
 * with an exception.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Weldetec.TaskExecution;
using System.Diagnostics;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace OBBEBEX.One.TaskExecution
{
    public class ExecuteProgram:Weldetec.TaskExecution.Task
    {
        /// <summary>
        /// PriorityClass defaults to Normal, so a task that never sets it still applies a valid
        /// class right after the process starts.
        /// </summary>
        public ExecuteProgram()
        {
            this.PriorityClass = ProcessPriorityClass.Normal;
        }

        /// <summary>
        /// Gets or sets the name of the program to execute.
        /// </summary>
        public string Program { get; set; }

        /// <summary>
        /// Gets or sets the directory where to find the program executable.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// Gets or sets the name of the program being executed, e.g. "Hydromax_B".
        /// </summary>
        public string ProgramName { get; set; }

        /// <summary>
        /// Gets or sets the arguments for the executable.
        /// </summary>
        public string Arguments { get; set; }

        /// <summary>
        /// Gets or sets the working directory for program execution.
        /// </summary>
        public string WorkingDirectory { get; set; }

        /// <summary>
        /// Gets or sets the process priority class to be used when
        /// executing the program.
        /// </summary>
        public ProcessPriorityClass PriorityClass { get; set; }

        /// <summary>
        /// Blocks the calling thread until the child process exits. It returns normally only on
        /// exit code 0; otherwise it posts a final progress event and throws.
        /// </summary>
        protected override void ExecuteTask(IExecutionContext context)
        {
            string app_exe = this.Program;

            PostProgress(context, string.Format("Starting {0} process.", Program), 0d);

            // Program is used as the file name as given, so it must be a path or a name the system
            // can resolve from WorkingDirectory or the search path.
            ProcessStartInfo startInfo = new ProcessStartInfo(app_exe, Arguments);
            startInfo.WorkingDirectory = WorkingDirectory;

            Process app_process = Process.Start(startInfo);

            int k = 0;
            // Keeps the last progress value read, so a failing exit can report how far the program
            // got.
            double cpu = 0d;

            CpuUsageMonitor cpuMonitor = new CpuUsageMonitor(app_process);
            // The priority is applied only after the process has started, so the process runs
            // briefly at the system default class.
            app_process.PriorityClass = PriorityClass;

            while (!app_process.HasExited)
            {
                // A ProcessPriorityClass variable in the context overrides the configured class on
                // every poll, which lets a caller change priority while the program runs.
                if (context.HasVariable("ProcessPriorityClass"))
                {
                    ProcessPriorityClass priorityClass = (ProcessPriorityClass) (context["ProcessPriorityClass"]);
                    app_process.PriorityClass = priorityClass;
                }

                try
                {
                    // When the context signals suspend or abort by throwing, the child process is
                    // killed before the exception propagates, so it does not keep running after
                    // the task ends.
                    context.CheckIfSuspendOrAbort();
                }
                catch (Exception)
                {
                    app_process.Kill();
                    throw;
                }
                
                System.Threading.Thread.Sleep(1000);

                k++;

                // Progress is read on each of the first nine one-second polls and then on every
                // fifth. For k = 1 to 9 it reads, at 10 it reads because 10 % 5 == 0, at 11 to 14
                // it skips, and at 15 it reads again.
                if (k%5 == 0 || k < 10)
                {
                    cpu = ReadProgress(WorkingDirectory);

                    string progress = string.Format("{0} is calculating.", ProgramName);
                    PostProgress(context, progress, cpu);
                }
            }

            // ExitCode is read only after HasExited is true, which the loop above ensures.
            if (app_process.ExitCode == 0)
            {
                PostProgress(context, "Program finished.", 100d);
            }
            else
            {
                string message = string.Format("{0} terminated with exit code {1}.", ProgramName, app_process.ExitCode);
                PostProgress(context, message, cpu);

                // The same text already posted as the last progress message becomes the exception
                // message.
                throw new ApplicationException(message);
            }
        }

        private double getMemoryUsage(Process p)
        {
            // Converts bytes to mebibytes, so 1,073,741,824 bytes gives 1024.0.
            double mem = ((double) p.VirtualMemorySize64)/(1024.0*1024.0);
            return mem;
        }

        /// <summary>
        /// Scans every line of the file. The last W= line sets the value, and a line containing
        /// STOP sets 100, but a later W= line can override it again. Because every exception is
        /// swallowed, a missing file returns 0, and a parse error partway through keeps the value
        /// read before it.
        /// </summary>
        public double ReadProgress(string folder)
        {
            double progress = 0;

            try
            {
                // FileShare.ReadWrite lets the file be opened while the running program still
                // holds it open for writing.
                using (FileStream fs = File.Open(Path.Combine(folder, "time.info"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            int pos = line.IndexOf("W=");
                            // Only a W= found after the first character counts. The rest of the
                            // line must parse as an invariant-culture number, so " W=42.5" gives
                            // 42.5.
                            if (pos > 0)
                            {
                                progress = Convert.ToDouble(line.Substring(pos + 2), System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (line.Contains("STOP"))
                                progress = 100;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return progress;
        }

        /// <summary>
        /// Events are sent only when the context is a job context with a non-null Job; otherwise
        /// the event is dropped without notice. Posting errors are logged rather than thrown, so
        /// progress reporting cannot end the task.
        /// </summary>
        public void PostMessage(IExecutionContext context, TaskExecutionEvent eventMessage)
        {
            if (context is IJobExecutionContext)
            {
                IJobExecutionContext jobExecutionContext = context as IJobExecutionContext;
                TaskExecutionJob job = jobExecutionContext.Job;
                
                if (job != null)
                {
                    eventMessage.JobName = job.JobName;
                    ITaskExecutionMonitorAndControl conn = jobExecutionContext.Connection;

                    try
                    {
                        eventMessage.JobId = job.JobId;
                        conn.PostMessage(eventMessage);
                    }
                    catch(Exception ex)
                    {
                        Log.Error(string.Format("Error while posting progress message: {0}\n{1}", eventMessage.Message, ex), this);
                    }
                }
            }
        }

        /// <summary>
        /// Progress events always carry the state Executing and the local time of creation.
        /// </summary>
        public void PostProgress(IExecutionContext context, string status, double progress)
        {
            TaskExecutionEvent eventMessage = new TaskExecutionEvent
            {
                EventType = TaskExecutionEventType.Progress,
                JobState = TaskExecutionJobState.Executing,
                Message = status,
                Progress = progress,
                Time = DateTime.Now
            };

            PostMessage(context, eventMessage);
        }

        /// <summary>
        /// Works like PostProgress but uses the type Other, a caller-supplied MessageType and no
        /// progress value.
        /// </summary>
        public void PostOtherMessage(IExecutionContext context, string type, string message)
        {
            TaskExecutionEvent eventMessage = new TaskExecutionEvent
            {
                EventType = TaskExecutionEventType.Other,
                JobState = TaskExecutionJobState.Executing,
                Message = message,
                MessageType = type,
                Time = DateTime.Now
            };
            PostMessage(context, eventMessage);
        }
    }
}
