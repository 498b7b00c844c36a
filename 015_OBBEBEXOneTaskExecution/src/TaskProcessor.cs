/*
 * Runs a pool of worker threads. Each takes jobs from the queue through its own in-process
 * TaskExecutionClient, runs them one at a time and checks each back in with a final state. The
 * static Count property grows or shrinks the pool. Start launches threads for Ready processors and
 * records the event callback that later threads use. Processors added after Start begin running at
 * once. Terminate sets shared static flags, waits on each processor's reset event and then empties
 * the pool, so Count must be set again before another Start. Each Run loop maps the job's state,
 * or the exception thrown, to a check-in state and decides after every job or empty poll whether
 * to exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Weldetec.TaskExecution;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using System.Threading.Tasks;
using System.Threading;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// The task processor class implements a task processor.
    /// Task execution is synchronous, a processor waits until execution of a job is finished
    /// before it takes the next job from the message queue.
    /// <para>
    /// The number of processors can be modified by changing the value of the static property
    /// Count. Each processor is executed in its own thread with normal priority.
    /// </para>
    /// </summary>
    public class TaskProcessor
    {
        #region Private fields

        private int _id;
        private string _endPointAddress;
        /// <summary>
        /// Signalled while no thread runs for this processor. It starts set, so Terminate does not
        /// wait on a processor that never started; StartProcessing resets it and Run sets it again
        /// as its last step.
        /// </summary>
        readonly ManualResetEvent _execEvent = new ManualResetEvent(true);
        /// <summary>
        /// Written only by the processor's own thread and read by others without locking.
        /// </summary>
        private ProcessorState _state;
        /// <summary>
        /// The per-processor stop request set by Stop. It is checked only at the top of Run's loop,
        /// so a running job always finishes first.
        /// </summary>
        private bool _exitFlag;
        private Thread _processingThread;
        /// <summary>
        /// Always true as constructed; Run throws for any other setting.
        /// </summary>
        private bool _inproc = true;
        private ThreadPriority _priority = ThreadPriority.Normal;
        /// <summary>
        /// The pause between polls of an empty queue.
        /// </summary>
        private static int _processorIdleTime = 100; // millisecond
        private static List<TaskProcessor> _processors = new List<TaskProcessor>();
        /// <summary>
        /// Static, so a flag set by Terminate, or by one processor's fatal exception, applies to
        /// every processor's loop.
        /// </summary>
        private static bool _terminationFlag = false;
        /// <summary>
        /// When set together with _terminationFlag, processors keep taking jobs and exit only on an
        /// empty poll.
        /// </summary>
        private static bool _terminateWhenQueueIsEmpty = false;
        /// <summary>
        /// Each Run reads this when its thread starts, so a later Start with a new callback does
        /// not reach threads already running.
        /// </summary>
        private static ITaskExecutionEvent _callback;
        /// <summary>
        /// True from Start until Terminate; it decides whether Count starts new processors
        /// immediately.
        /// </summary>
        private static bool processingStarted = false;

        #endregion

        #region Constructor and static constructor

        /// <summary>
        /// Creates one processor when the type is first used; it gets no thread until Start.
        /// </summary>
        static TaskProcessor()
        {
            Count = 1;
        }

        /// <summary>
        /// Private, because processors are created only through Count, with ids counting up from
        /// the current pool size.
        /// </summary>
        private TaskProcessor(int id)
        {
            _id = id;
            _inproc = true;
            System.Diagnostics.Trace.WriteLine(string.Format("Creating task processor # {0}", id), "OBBEBEX.One.TaskExecution");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Provides access to the current pool of task processors.
        /// </summary>
        public static IEnumerable<TaskProcessor> Processors
        {
            get { return _processors; }
        }

        /// <summary>
        /// Gets and sets the number of task processors. This is an easy way to 
        /// start and stop processing. Setting the number of processors to the
        /// required number. To stop processing, use <see cref="Terminate"/>.
        /// </summary>
        public static int Count
        {
            // Read without taking the pool lock.
            get { return _processors.Count; }
            set
            {
                // The comparison happens before the lock is taken; the counts are read again under
                // it.
                if (_processors.Count != value)
                {
                    System.Threading.Monitor.Enter(_processors);
                    int newCount = value;
                    int prevCount = _processors.Count;
                    if (newCount > prevCount)
                    {
                        // New ids continue from the old size, so going from 2 to 5 adds processors
                        // 2, 3 and 4.
                        int addCount = newCount - prevCount;
                        for (int i=0; i<addCount; i++)
                        {
                            TaskProcessor p = new TaskProcessor(prevCount + i);
                            _processors.Add(p);

                            if (processingStarted)
                                p.StartProcessing();
                        }
                    }
                    else if (newCount < prevCount)
                    {
                        // Shrinking hands the difference to Stop, so going from 5 to 2 stops 3
                        // processors.
                        Stop(prevCount - newCount);
                    }
                    System.Threading.Monitor.Exit(_processors);
                }
            }
        }

        /// <summary>
        /// User defined message from task execution, e.g. to communicate
        /// warnings and error messages.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Provides access to the current job.
        /// </summary>
        public TaskExecutionJob CurrentJob { get; private set; }

        /// <summary>
        /// Gets the state of the processor.
        /// </summary>
        public ProcessorState State
        {
            get { return _state; }
        }

        /// <summary>
        /// Gets or sets the priority of the processor thread.
        /// </summary>
        public ThreadPriority Priority
        {
            // Reports the live thread's priority while one exists, otherwise the stored value that
            // StartProcessing will apply.
            get
            {
                if (_processingThread == null)
                    return _priority;
                else
                    return _processingThread.Priority;
            }
            set
            {
                if (_processingThread != null)
                    _processingThread.Priority = value;
                _priority = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// First stops up to n processors that are Idle or Ready and removes them from the pool. If
        /// fewer than n qualify, it also flags the first remaining processors to exit after their
        /// current job but leaves them in the pool. For example, n = 3 with one Idle processor
        /// removes that one, then flags the processors now at positions 0 and 1.
        /// </summary>
        private static void Stop(int n)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Stopping {0} task processors...", n), "OBBEBEX.One.TaskExecution");

            // Monitor is reentrant, so this works when called from the Count setter, which already
            // holds the lock.
            Monitor.Enter(_processors);
            
            int m = 0;
            List<TaskProcessor> toBeRemoved = new List<TaskProcessor>();
            foreach (TaskProcessor p in _processors)
            {
                if (p.State == ProcessorState.Idle || p.State == ProcessorState.Ready)
                {
                    p.StopProcessing();
                    m++;
                    toBeRemoved.Add(p);
                    if (m == n)
                        break;
                }
            }

            // Removal happens after the foreach loop ends, because changing a List while
            // enumerating it throws.
            foreach (TaskProcessor p in toBeRemoved)
                _processors.Remove(p);

            if (toBeRemoved.Count < n)
            {
                for (int i = 0; i < n - toBeRemoved.Count; i++)
                {
                    _processors[i].StopProcessing();
                }
            }

            Monitor.Exit(_processors);
        }

        /// <summary>
        /// Each start makes a new thread. _execEvent is reset before the thread starts, so
        /// Terminate cannot see it set while Run is still going.
        /// </summary>
        private void StartProcessing()
        {
            _processingThread = new Thread(StartProcessor);
            _processingThread.Priority = _priority;
            _execEvent.Reset();
            _processingThread.Start(this);
        }

        /// <summary>
        /// Only sets the flag; the thread notices it after its current job or idle sleep.
        /// </summary>
        private void StopProcessing()
        {
            this._exitFlag = true;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Start task processors.
        /// </summary>
        public static void Start()
        {
            // Starts with a callback that ignores every event.
            Start(e => { });
        }

        /// <summary>
        /// Start task processors and supply a callback action. 
        /// <para>The callback method will be called with a <see cref="TaskExecutionEvent"/> instance, 
        /// which informs the caller about progress and status of execution..
        /// </para>
        /// </summary>
        /// <param name="callback"></param>
        public static void Start(Action<TaskExecutionEvent>callback)
        {
            // Wraps the Action in the delegating handler so that every overload ends in the
            // ITaskExecutionEvent version.
            Start(new DelegatingEventHandler(new TaskExecutionEventCallback(e => callback(e))));
        }

        /// <summary>
        /// Start task processors and supply a callback action. 
        /// <para>The callback method will be called with a <see cref="TaskExecutionEvent"/> instance, 
        /// which informs the caller about progress and status of execution..
        /// </para>
        /// </summary>
        /// <param name="callback"></param>
        public static void Start(ITaskExecutionEvent callback)
        {
            // Turns Scope events back on and clears the termination flag before any thread starts,
            // so new threads do not exit on their first poll.
            Scope.SuppressAllEvents = false;
            _terminationFlag = false;
            _callback = callback;

            System.Diagnostics.Trace.WriteLine("Starting dormant task processors...", "OBBEBEX.One.TaskExecution");
            int started = 0;

            System.Threading.Monitor.Enter(_processors);
            foreach (TaskProcessor p in TaskProcessor.Processors)
            {
                // Only Ready processors get a thread; processors in any other State are left
                // alone.
                if (p.State == ProcessorState.Ready)
                {
                    p.StartProcessing();
                    ++started;
                }
            }

            // Set under the same lock as the start loop, so a concurrent Count change either has
            // its processor started by this loop or starts it itself.
            processingStarted = true;

            System.Threading.Monitor.Exit(_processors);

            System.Diagnostics.Trace.WriteLine(string.Format("{0} task processors started...", started), "OBBEBEX.One.TaskExecution");
        }

        /// <summary>
        /// Terminate task processors.
        /// <para>
        /// If waitUntilQueueIsEmpty is true, then the task processors will terminate only when 
        /// the message queue is empty. Otherwise the method will terminate processing at its next opportunity,
        /// and the task management service should abort all suspended, executing and pending
        /// tasks.
        /// </para>
        /// </summary>
        /// <param name="waitUntilQueueIsEmpty"></param>
        public static void Terminate(bool waitUntilQueueIsEmpty)
        {
            // Suppresses events through Scope and on each running job while the processors wind
            // down. Scope events are turned back on once every thread has finished.
            Scope.SuppressAllEvents = true;
            _terminationFlag = true;
            _terminateWhenQueueIsEmpty = waitUntilQueueIsEmpty;

            TaskProcessor[] processors;

            System.Threading.Monitor.Enter(_processors);
            // Copies the pool so the waits below run without the pool lock, which the Count setter
            // and Start need.
            processors = _processors.ToArray();
            System.Threading.Monitor.Exit(_processors);

            foreach (TaskProcessor p in processors)
                if (p.CurrentJob != null)
                    p.CurrentJob.SuppressEvents = true;

            Thread.Sleep(200);

            // Blocks until every processor's Run reaches its last step. With waitUntilQueueIsEmpty
            // true, this lasts until the queue yields no more jobs, and a job that never returns
            // blocks here indefinitely.
            foreach (TaskProcessor p in processors)
                p._execEvent.WaitOne();

            Scope.SuppressAllEvents = false;

            System.Threading.Monitor.Enter(_processors);
            // Empties the pool, so Count reads 0 afterwards and must be set again before Start can
            // run any processor.
            _processors.Clear();
            processingStarted = false;
            System.Threading.Monitor.Exit(_processors);

            System.Diagnostics.Trace.WriteLine("Task processors terminated.", "OBBEBEX.One.TaskExecution");
        }

        /// <summary>
        /// Asynchronously terminate the task processors by calling <see cref="TaskProcessor.Terminate(bool)"/>.
        /// </summary>
        /// <param name="waitUntilQueueIsEmpty"></param>
        /// <returns></returns>
        public static System.Threading.Tasks.Task TerminateAsync(bool waitUntilQueueIsEmpty)
        {
            // Runs the blocking Terminate on a thread-pool task.
            return System.Threading.Tasks.Task.Factory.StartNew(() => Terminate(waitUntilQueueIsEmpty));
        }

        #endregion

        #region Thread methods

        /// <summary>
        /// The thread entry point; the thread is started with the processor itself as its argument.
        /// </summary>
        static void StartProcessor(object p)
        {
            TaskProcessor tp = p as TaskProcessor;
            tp.Run();
        }

        void Run()
        {
            ITaskExecutionMonitorAndControl conn = null;

            if (_inproc)
            {
                // Each processor owns its client connection, built with the callback as it stands
                // when the thread starts, and closes it on exit.
                conn = new TaskExecutionClient(_callback);
            }
            else
            {
                // At present, the processor is only suitable for task execution
                // in the same process as the client application.
                throw new NotImplementedException("Out of process execution is not supported.");
            }

            System.Diagnostics.Trace.WriteLine(string.Format("Starting Processor#{0}", _id), "OBBEBEX.One.TaskExecution");

            bool exit = false;
            // _exitFlag is this processor's own stop request from Stop, while exit comes from the
            // shared termination flags.
            while (!exit && !_exitFlag)
            {
                TaskExecutionJob job = null;

                try
                {
                    // A failure to take a job is logged and treated as an empty poll, so the loop
                    // goes on to the idle or exit branch.
                    job = conn.TakeJobFromQueue();
                    CurrentJob = job;
                }
                catch (Exception ex)
                {
                    string m = string.Format("Failed to take new job from queue: {0}. Details: {1}", ex.Message, ex.StackTrace);
                    Log.Error(m, null, LogEventTypes.ComputeTask);
                    System.Diagnostics.Trace.WriteLine(m, "OBBEBEX.One.TaskExecution");
                }

                if (job != null)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("Processor {0}: Taking new task..", _id), "OBBEBEX.One.TaskExecution");

                    // The state stays Processing after a normal job. Only the abort and fatal
                    // handlers set Idle, and otherwise the next empty poll does.
                    _state = ProcessorState.Processing;
                    if (job.JobTask != null)
                    {
                        ITask task = job.JobTask;

                        TaskExecutionJobState checkinState;
                        string errorMessage = "";

                        try
                        {
                            // The job gets this processor's connection before it runs, so the task
                            // can post messages over it.
                            job.Connection = conn;

                            // Breakpoints are registered on the job context only when it supports
                            // ITaskExecutionControl; otherwise they are ignored.
                            if (job.Breakpoints != null && job.JobContext is ITaskExecutionControl)
                            {
                                ITaskExecutionControl taskControl = job.JobContext as ITaskExecutionControl;
                                foreach (TaskExecutionBreakpoint breakpoint in job.Breakpoints)
                                    taskControl.AddBreakpoint(breakpoint.TaskId.ToString(), breakpoint.Id);
                            }

                            task.Execute(job.JobContext);
                           
                            // Maps the state the task left the job in. Executing becomes
                            // Completed, Aborting becomes Aborted, Faulting becomes Faulted, and
                            // any other state is checked in unchanged, so a job already Suspended
                            // stays Suspended.
                            if (job.State == TaskExecutionJobState.Executing)
                                checkinState = TaskExecutionJobState.Completed;
                            else if (job.State == TaskExecutionJobState.Aborting)
                                checkinState = TaskExecutionJobState.Aborted;
                            else if (job.State == TaskExecutionJobState.Faulting)
                                checkinState = TaskExecutionJobState.Faulted;
                            else
                                checkinState = job.State;
                        }
                        catch (ThreadAbortException)
                        {
                            // A thread abort turns off draining and, because these flags are
                            // static, makes every processor exit at its next check.
                            _terminationFlag = true;
                            _terminateWhenQueueIsEmpty = false;
                            CurrentJob = null;
                            checkinState = TaskExecutionJobState.Aborted;
                        }
                        catch (OBBEBEX.One.TaskExecution.FatalTaskExecutionException ex)
                        {
                            // This exception flags the processor to stop immediately, without finishing the calculations.
                            _terminationFlag = true;
                            // As with a thread abort, every other processor also stops after its
                            // current job, because the flags are shared.
                            _terminateWhenQueueIsEmpty = false;
                            CurrentJob = null;
                            this._state = ProcessorState.Idle;
                            checkinState = TaskExecutionJobState.Aborted;
                            errorMessage = string.Format("Job {0} aborted due to a fatal task execution exception: {1}", job.JobId, ex.Message);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }
                        catch (Weldetec.TaskExecution.AbortedTaskExecutionException ex)
                        {
                            // An aborted task ends only this job; the processor keeps running and
                            // takes the next one.
                            CurrentJob = null;
                            this._state = ProcessorState.Idle;
                            checkinState = TaskExecutionJobState.Aborted;
                            errorMessage = string.Format("Job {0} aborted: {1}", job.JobId, ex.Message);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }
                        catch (Exception ex)
                        {
                            // Any other exception marks the job Faulted, with the stack trace in
                            // the check-in message.
                            checkinState = TaskExecutionJobState.Faulted;
                            errorMessage = string.Format("Job {0} failed: {1}. Details: {2}", job.JobId, ex.Message, ex.StackTrace);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }

                        System.Diagnostics.Trace.WriteLine(string.Format("*** Executed task {0}", task.Name), "OBBEBEX.One.TaskExecution");

                        // Check-in job with scheduler
                        try
                        {
                            // A check-in failure is logged and recorded on the job but does not
                            // end the loop.
                            conn.Checkin(job, checkinState, errorMessage);
                        }
                        catch (Exception ex)
                        {
                            errorMessage = string.Format("Checkin of job {0} failed: {1}. Details: {2}", job.JobId, ex.Message, ex.StackTrace);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);

                            job.SetErrorInfo(ex);
                        }

                        // Cleared after check-in, so CurrentJob is null whenever the processor is
                        // between jobs.
                        CurrentJob = null;
                    }
                    else if (job.ExecutableTask != null)
                    {
                        // Follows the same flow as the ITask branch, but the task receives the
                        // job's scope and JobData, and breakpoints go on JobData instead of the
                        // context.
                        IExecutableTask task = job.ExecutableTask;

                        TaskExecutionJobState checkinState;
                        string errorMessage = "";

                        try
                        {
                            job.Connection = conn;
                            IScope scope;
                            
                            // This test and the cast below both look at JobData.
                            if (job.Breakpoints != null && job.JobData is ITaskExecutionControl)
                            {
                                ITaskExecutionControl taskControl = job.JobData as ITaskExecutionControl;
                                foreach (TaskExecutionBreakpoint breakpoint in job.Breakpoints)
                                    taskControl.AddBreakpoint(breakpoint.TaskId.ToString(), breakpoint.Id);
                            }

                            scope = job.JobScope;

                            task.Execute(scope, job.JobData);

                            if (job.State == TaskExecutionJobState.Executing)
                                checkinState = TaskExecutionJobState.Completed;
                            else if (job.State == TaskExecutionJobState.Aborting)
                                checkinState = TaskExecutionJobState.Aborted;
                            else if (job.State == TaskExecutionJobState.Faulting)
                                checkinState = TaskExecutionJobState.Faulted;
                            else
                                checkinState = job.State;
                        }
                        catch (ThreadAbortException)
                        {
                            _terminationFlag = true;
                            _terminateWhenQueueIsEmpty = false;
                            CurrentJob = null;
                            checkinState = TaskExecutionJobState.Aborted;
                        }
                        catch (OBBEBEX.One.TaskExecution.FatalTaskExecutionException ex)
                        {
                            // This exception flags the processor to stop immediately, without finishing the calculations.
                            _terminationFlag = true;
                            _terminateWhenQueueIsEmpty = false;
                            CurrentJob = null;
                            this._state = ProcessorState.Idle;
                            checkinState = TaskExecutionJobState.Aborted;
                            errorMessage = string.Format("Job {0} aborted due to a fatal task execution exception: {1}", job.JobId, ex.Message);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }
                        catch (Weldetec.TaskExecution.AbortedTaskExecutionException ex)
                        {
                            CurrentJob = null;
                            this._state = ProcessorState.Idle;
                            checkinState = TaskExecutionJobState.Aborted;
                            errorMessage = string.Format("Job {0} aborted: {1}", job.JobId, ex.Message);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }
                        catch (ExecutableTaskAbortException ex)
                        {
                            // ExecutableTaskAbortException is handled like
                            // AbortedTaskExecutionException: only this job is aborted and the
                            // processor continues.
                            CurrentJob = null;
                            this._state = ProcessorState.Idle;
                            checkinState = TaskExecutionJobState.Aborted;
                            errorMessage = string.Format("Job {0} aborted: {1}", job.JobId, ex.Message);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }
                        catch (Exception ex)
                        {
                            checkinState = TaskExecutionJobState.Faulted;
                            errorMessage = string.Format("Job {0} failed: {1}. Details: {2}", job.JobId, ex.Message, ex.StackTrace);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);
                            job.SetErrorInfo(ex);
                        }

                        System.Diagnostics.Trace.WriteLine(string.Format("*** Executed executable task of type {0}", task.GetType().Name), "OBBEBEX.One.TaskExecution");

                        // Check-in job with scheduler
                        try
                        {
                            conn.Checkin(job, checkinState, errorMessage);
                        }
                        catch (Exception ex)
                        {
                            errorMessage = string.Format("Checkin of job {0} failed: {1}. Details: {2}", job.JobId, ex.Message, ex.StackTrace);
                            Log.Error(errorMessage, task, LogEventTypes.ComputeTask);

                            job.SetErrorInfo(ex);
                        }

                        CurrentJob = null;
                    }
                    else
                    {
                        // A job with neither kind of task is checked in as Faulted without running
                        // anything. Its error information points to deployment of the task
                        // assembly.
                        TaskExecutionJobState checkinState = TaskExecutionJobState.Faulted;
                        string m = string.Format("Job {0} faulted because no task was provided in the job. Check whether task assembly has been deployed to the task processing service", job.JobId);
                        job.CurrentErrorInfo =
                            new ErrorInformation {Message = "Job faulted because no task was provided in the job. Check whether task assembly has been deployed to the task processing service"};
                        try
                        {
                            conn.Checkin(job, checkinState, m);
                        }
                        catch (Exception ex)
                        {
                            string cm = string.Format("Checkin of job {0} failed: {1}. Details: {2}", job.JobId, ex.Message, ex.StackTrace);
                            Log.Error(cm, job, LogEventTypes.ComputeTask);
                        }
                        Log.Error(m, job, LogEventTypes.ComputeTask);
                    }

                    // After a job, the loop exits only on a termination that does not drain. When
                    // draining, it keeps going until a poll returns no job; for example, after
                    // Terminate(true) a single processor with two jobs queued runs both, then
                    // exits on the next empty poll.
                    exit = _terminationFlag && !_terminateWhenQueueIsEmpty;
                }
                else
                {
                    // With no job, any termination request ends the loop, whether draining or not.
                    exit = _terminationFlag;
                    if (!exit)
                    {
                        _state = ProcessorState.Idle;
                        // While idle, the processor waits _processorIdleTime milliseconds before
                        // polling again.
                        System.Threading.Thread.Sleep(_processorIdleTime);
                    }
                }
            }

            // Shutdown runs in order: close the connection, mark the processor Ready so Start can
            // give it a new thread, drop the thread reference, and signal _execEvent last so
            // Terminate resumes only after all of this.
            _state = ProcessorState.Terminating;
            System.Threading.Thread.Sleep(10);
            conn.CloseConnection();

            _state = ProcessorState.Ready;
            // From here on, Priority reports the stored value again.
            _processingThread = null;

            _execEvent.Set();
        }

        #endregion
    }
}
