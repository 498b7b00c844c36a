using OBBEBEX.One.Compute.Core.IdValidation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
// ReSharper disable ExplicitCallerInfoArgument

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// A Job consists of WorkItems that should be executed in some defined context
    /// and in a specified manner.
    /// </summary>
    [DataContract]
    public class Job : FlowModelObject
    {
        /// <summary>
        /// Caps each Id pattern match at a quarter of a second.
        /// </summary>
        private const int RegexTimeoutInMilliseconds = 250;

        /// <summary>
        /// Id-to-item index built by Initialize. It is null until the first Initialize.
        /// </summary>
        private Dictionary<string, WorkItem> workItems;

        private WorkUnit jobPreparationWork;

        private WorkUnit jobReleaseWork;

        private WorkUnit jobControllerWork;
        
        /// <summary>
        /// Constructs a new job.
        /// </summary>
        /// <param name="userId"></param>
        public Job(string userId = null)
            : this(Guid.NewGuid().ToString(), userId)
        {
        }

        /// <summary>
        /// Constructs a new job.
        /// </summary>
        /// <param name="jobId">
        /// The id of the job that can never be changed.
        /// An Id must be at least one character long and can at most be 64 characters long.
        /// Additionally, an Id can not contain any character that might
        /// cause conflicts with the underlying periphery. Specifically these
        /// characters are reserved: '/' ,'\', '#', '%', '+', '?' '&amp;'.
        /// 
        /// For some operations the Id is also applicable to the namespaces used
        /// for underlying infrastructural components, so an Id can only
        /// contain alphanumeric, underscore and hyphen characters.
        /// </param>
        /// <param name="userId">
        /// The id of the user the item belongs to.
        /// A User Id must be at least one character long and can at most be 1,024 characters long.
        /// Additionally, User Id cannot contain any characters reserved for for URLs:, `\`, `#`, `%`, `+`, `/`, `?`
        /// characters, or control characters in the range U+0000 to U+001F or U+007F to U+009F.
        /// </param>
        
        [JsonConstructor]
        public Job(string jobId, string userId)
        {

            // Null is rejected before the pattern check, because Regex.IsMatch throws on null
            // input.
            if (jobId == null)
            {
                throw new ArgumentNullException(nameof(jobId), "The job Id cannot be null.");
            }
            
            // UserId is stored as given. No validator runs on it here.
            this.UserId = userId;

            // For example, "run_42-a" passes, while "run/42" or a 65-character id fails.
            ValidationResult vResult = ValidateJobId(jobId);
            if (!vResult.IsValid)
            {
                throw new ArgumentException(vResult.Message, nameof(jobId), vResult.InnerException);
            }

            this.JobId = jobId;

            // Default log level for jobs built through this constructor.
            MaxLogLevel = TraceLevel.Info;
        }

        /// <summary>
        /// The account that owns the job, which could be either a full user or a Service Principal.
        /// </summary>
        [DataMember]
        public string UserId { get; set; }

        /// <summary>
        /// A work item that will be executed on a special job controller node.
        /// Could contain information to control scaling etc.
        /// </summary>
        [DataMember]
        public WorkUnit JobControllerWork
        {
            get => jobControllerWork;
            set
            {
                if (value != null)
                {
                    // The role is written onto the given unit itself. Assigning the same unit to
                    // another role slot overwrites its role.
                    value.TaskRole = TaskRoles.JobControllerTask;
                }

                jobControllerWork = value;
            }
        }

        /// <summary>
        /// The primary work that should be executed,
        /// either a single <see cref="WorkUnit"/> or a collection of <see cref="WorkUnit"/>s.
        /// </summary>
        [DataMember]
        public WorkItem Work { get; set; }

        /// <summary>
        /// The jobs unique Id.
        /// </summary>
        [DataMember]
        public string JobId { get; }

        /// <summary>
        /// An optional field where a client can put any information that makes sense.
        /// </summary>
        [DataMember]
        public string ClientReference { get; set; }

        /// <summary>
        /// An optional friendly name of the job.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ServiceName { get; set; }

        /// <summary>
        /// Identifies the machine pool to execute on
        /// </summary>
        [DataMember]
        public string PoolId { get; set; }

        /// <summary>
        /// An optional tag column the client can populate to be used in queries.
        /// </summary>
        [DataMember]
        public string Tags { get; set; }

        /// <summary>
        /// An optional deployment model for the job, in case any applications or similar
        /// need to be deployed before running the jobs.
        /// </summary>
        [DataMember]
        public DeploymentModel DeploymentModel { get; set; }
        
        /// <summary>
        /// A maximum job lifetime. Once lifetime is reached, all tasks
        /// will be killed and the job will terminate in a failed state.
        ///
        /// Default is 0, which means indefinite job lifetime.
        /// </summary>
        [DataMember]
        public int TimeoutSeconds { get; set; }

        /// <summary>
        /// Options for scheduling tasks in the job. Should only be used in extreme situations.
        /// </summary>
        [DataMember]
        public SchedulingOptions SchedulingOptions { get; set; }

        /// <summary>
        /// The maximum log level that should be captured when running the tasks.
        /// Default is Info.
        /// </summary>
        [DataMember]
        public TraceLevel MaxLogLevel { get; set; }

        /// <summary>
        /// Which failure strategy that should be used.
        /// </summary>
        public FailureStrategy FailureStrategy => this.SchedulingOptions?.FailureStrategy ?? FailureStrategy.FailOnError;

        /// <summary>
        /// A work item that will be executed on all nodes before the work items.
        /// </summary>
        [DataMember]
        public WorkUnit JobPreparationWork
        {
            get => jobPreparationWork;
            set
            {
                if (value != null)
                {
                    // Same rule as JobControllerWork: the unit keeps whichever role it was
                    // assigned last.
                    value.TaskRole = TaskRoles.JobPreparationTask;
                }

                jobPreparationWork = value;
            }
        }

        /// <summary>
        /// A work item that will be executed on all nodes before the job's queue shuts down and before the JobReleaseTask.
        /// </summary>
        [DataMember]
        public WorkUnit JobReleaseWork
        {
            get => jobReleaseWork;
            set
            {
                if (value != null)
                {
                    value.TaskRole = TaskRoles.JobReleaseTask;
                }

                jobReleaseWork = value;
            }
        }

        [DataMember]
        public string[] MessageQueues { get; set; }

        /// <summary>
        /// Initializes the job; setting up all job properties if they aren't already.
        ///
        /// This method must be called after all client work is done and before the
        /// job is persisted.
        /// </summary>
        public void Initialize()
        {
            // Work is required. The special preparation, release and controller units alone are
            // not enough.
            if (Work == null)
            {
                throw new InvalidOperationException("Incomplete job: No WorkItem assigned.");
            }

            if (jobPreparationWork != null)
            {
                jobPreparationWork.JobId = JobId;
                // Special units are their own parent, since they sit outside the Work tree.
                jobPreparationWork.ParentId = jobPreparationWork.Id;
            }

            if (jobReleaseWork != null)
            {
                jobReleaseWork.JobId = JobId;
                jobReleaseWork.ParentId = jobReleaseWork.Id;
            }

            if (JobControllerWork != null)
            {
                JobControllerWork.JobId = JobId;
                JobControllerWork.ParentId = JobControllerWork.Id;
            }

            // The first pass sets Parent, ParentId and JobId everywhere. OnInitialize runs only in
            // the second pass, so it sees these final values.
            Work.Traverse(
                (parent, child) =>
                {
                    
                    child.Parent = parent; 
                    if (parent != null)
                    {
                        child.ParentId = parent.Id;
                    }

                    child.JobId = JobId;
                    if (child is ParallelWork pw)
                    {
                        // The reduction task gets its ParallelWork as ParentId, along with the job
                        // id.
                        if (pw.ReductionTask != null)
                        {
                            pw.ReductionTask.ParentId = child.Id;
                            pw.ReductionTask.JobId = JobId;
                        }
                    }
                },
                null);


            Work.Traverse(
                (parent, child) =>
                {
                    child.OnInitialize(this);
                },
                null);

            // A lone WorkUnit root takes the job id as its ParentId.
            if (Work is WorkUnit)
            {
                Work.ParentId = JobId;
            }

            // Throws if two items in the tree share an Id. Calling Initialize again rebuilds the
            // index.
            this.workItems = Work.Select(item => item).ToDictionary(item => item.Id);
        }

        public WorkItem GetWorkItem(string id)
        {
            if (this.workItems == null)
            {
                // Lazy initialization throws InvalidOperationException when Work is null. A null
                // id throws in ContainsKey.
                Initialize();
            }

            if (this.workItems != null && this.workItems.ContainsKey(id))
            {
                return this.workItems[id];
            }

            return null;
        }

        public override string ToString()
        {
            return this.JobId;
        }
        
        private static ValidationResult ValidateJobId(string jobId)
        {
            Exception exception = null;
            bool validId;
            try
            {
                TimeSpan matchTimeout = TimeSpan.FromMilliseconds(RegexTimeoutInMilliseconds);
                // The pattern allows 1 to 64 letters, digits, hyphens or underscores, and nothing
                // else.
                validId = Regex.IsMatch(jobId, @"^[a-zA-Z0-9-_]{1,64}$", RegexOptions.None, matchTimeout);
            }
            catch (RegexMatchTimeoutException e)
            {
                // A timeout counts as invalid, and the exception is kept as InnerException.
                validId = false;
                exception = e;
            }

            return new ValidationResult(validId,
                "The job Id must be between 1 and 64 characters long and can only contain alphanumeric, underscore and hyphen characters.", exception);
        }
    }


    /// <summary>
    /// Flat job summary with no DataContract attributes.
    /// </summary>
    public class JobInfo
    {
        public string JobId { get; set; }

        public string JobName { get; set; }
        
        public string UserId { get; set; }

        public string ServiceName { get; set; }

        public string PoolId { get; set; }
        
        public string EnvironmentId { get; set; }

        public double Progress { get; set; }

        public Scheduling.WorkStatus Status { get; set; }

        public string Message { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime CompletionTime { get; set; }

        public long TotalComputeSeconds { get; set; }

        public string ClientReference { get; set; }
    }
}
