using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobStatus;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
using OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
using OBBEBEX.One.Compute.StorageLibrary.Entities;
using OBBEBEX.One.Compute.StorageLibrary.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    /// <summary>
    /// Provides job status services using an Azure table storage account system as back-end storage.
    /// </summary>
    public class AzureStorageStatusService : StorageStatusService, IWorkItemStatusService, IJobStatusPublisher, IJobStatusService
    {
        /// <summary>
        /// Either account may be null, leaving its table helper null; every public method checks
        /// the helper it needs and throws InvalidOperationException when it is missing.
        /// </summary>
        private readonly AccountInfo jobStatusAccount;
        private readonly AccountInfo workItemStatusAccount;
        private readonly AzureStorageTableHelper<JobStatusToAzureStorageTableEntityAdapter> jobStatusAzureStorageTable;
        private readonly AzureStorageTableHelper<WorkItemStatusToAzureStorageTableEntityAdapter> workItemStatusAzureStorageTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureStorageStatusService"/> class.
        /// </summary>
        /// <param name="jobStatusAccount">
        /// The account info (name and key) of the storage account for handling job status
        /// </param>
        /// <param name="workItemStatusAccount">
        /// The account info (name and key) of the storage account for handling work items status
        /// </param>
        public AzureStorageStatusService(AccountInfo jobStatusAccount, AccountInfo workItemStatusAccount)
        {
            // A null account is accepted and simply leaves that half of the service unconfigured,
            // so a service built for job status only can still answer job queries.
            if (jobStatusAccount != null)
            {
                this.jobStatusAccount = jobStatusAccount;
                this.jobStatusAzureStorageTable = new AzureStorageTableHelper<JobStatusToAzureStorageTableEntityAdapter>("JobStatus", jobStatusAccount);
            }

            if (workItemStatusAccount != null)
            {
                this.workItemStatusAccount = workItemStatusAccount;
                this.workItemStatusAzureStorageTable = new AzureStorageTableHelper<WorkItemStatusToAzureStorageTableEntityAdapter>("WorkItemStatus", workItemStatusAccount);
            }
        }

        /// <summary>
        /// Gets the connection string for the job status storage account
        /// </summary>
        public string JobStatusStorageConnectionString => jobStatusAccount?.ConnectionString;

        /// <summary>
        /// Gets the connection string for the work item status storage account
        /// </summary>
        public string WorkItemStatusStorageConnectionString => workItemStatusAccount?.ConnectionString;

        /// <summary>
        /// Create the necessary entries (job and its work items) in the table storage.
        /// </summary>
        /// <param name="job">The job to be created</param>
        void IJobStatusPublisher.HandleJobCreatedEvent(Job job)
        {
            // The user id becomes the partition of the job status record, so a job without one
            // could not be looked up per user later.
            if (string.IsNullOrEmpty(job.UserId))
            {
                throw new ArgumentException("No user id given for the job");
            }

            // Checked before the job record is written, so a missing work item table does not
            // leave a job record with no items. A missing job status table is only detected inside
            // CreateJobStatusRecord.
            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException($"Unable to create job {job.JobId}. Not configured to perform work item status updates.");
            }

            // The job record is added outside the item batch; if the batch commit fails, the job
            // record stays and a later resume can add the missing items.
            CreateJobStatusRecord(job);

            using (AzureStorageTableTransaction batch = workItemStatusAzureStorageTable.BeginTransaction())
            {
                // Traverse yields each parent and child pair; every child gets one Pending record
                // in the job's partition, keyed by its id.
                job.Work.Traverse((p, ch) =>
                {
                    var status = CreateWorkItemStatusEntity(job, p, ch);
                    batch.Add(new WorkItemStatusToAzureStorageTableEntityAdapter(status));
                });

                // The controller unit is passed as its own parent, so its ParentId is its own id
                // rather than a parent in the work tree.
                if (job.JobControllerWork != null)
                {
                    WorkUnit item = job.JobControllerWork;
                    var status = CreateWorkItemStatusEntity(job, item, item);
                    batch.Add(new WorkItemStatusToAzureStorageTableEntityAdapter(status));
                }

                // All item records go into one transaction, so they are written together or not at
                // all.
                batch.Commit();
            }
        }

        /// <summary>
        /// Resume a job added to the system.  This method will add any work units not yet added to the table storage.
        /// </summary>
        /// <param name="job">The job to be resumed</param>
        void IJobStatusPublisher.HandleResumeJobOrchestrationEvent(Job job)
        {
            if (string.IsNullOrEmpty(job.UserId))
            {
                throw new ArgumentException("No user id given for the job");
            }

            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException($"Unable to resume job {job.JobId}. Not configured to perform work item status updates.");
            }

            //=> Get items added to job
            Dictionary<string, WorkItemInfo> existingItems =
                GetJobItemInfo(job.JobId).ToDictionary(wi => wi.Id);

            using (AzureStorageTableTransaction batch = workItemStatusAzureStorageTable.BeginTransaction())
            {
                int newItemCount = 0;
                job.Work.Traverse((p, ch) =>
                {
                    // Items that already have a record are skipped, so resuming twice creates no
                    // duplicates and existing progress is kept.
                    if (existingItems.ContainsKey(ch.Id))
                    {
                        return;
                    }

                    //=> Create new entries for items not added to job:
                    var status = CreateWorkItemStatusEntity(job, p, ch);
                    batch.Add(new WorkItemStatusToAzureStorageTableEntityAdapter(status));
                    newItemCount++;
                });

                if (job.JobControllerWork != null && !existingItems.ContainsKey(job.JobControllerWork.Id))
                {
                    WorkUnit item = job.JobControllerWork;
                    var status = CreateWorkItemStatusEntity(job, item, item);
                    batch.Add(new WorkItemStatusToAzureStorageTableEntityAdapter(status));
                    newItemCount++;
                }

                // An empty batch is not committed, so a resume with nothing new does no write.
                if (newItemCount > 0)
                {
                    batch.Commit();
                }
            }
        }

        /// <summary>
        /// Delete a job from the system - all data stored in the table storage related to the job will be deleted.
        /// </summary>
        /// <param name="job">The job to be deleted</param>
        void IJobStatusPublisher.HandleJobDeletedEvent(Job job)
        {
            // Only the work item table is checked here. GetJobStatusRecord throws if the job
            // status table is missing.
            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException($"Unable to delete work items for job {job.JobId}. Not configured to perform work item status updates.");
            }

            // A missing job record is not an error, so deleting a job twice, or one whose record
            // is already gone, still clears its items.
            var jobStatusRecord = GetJobStatusRecord(job.JobId, job.UserId);
            if (jobStatusRecord != null)
            {
                jobStatusAzureStorageTable.Delete(jobStatusRecord);
            }

            //=> Delete all work item statuses for the job:
            var query = this.workItemStatusAzureStorageTable.GetPartition(job.JobId);
            IEnumerable<WorkItemStatusToAzureStorageTableEntityAdapter> queryResult = this.workItemStatusAzureStorageTable.ExecuteQuery(query);
            // The result is materialised once so that the emptiness check and the delete work on
            // the same set of records.
            IList<WorkItemStatusToAzureStorageTableEntityAdapter> itemDeleted = queryResult as IList<WorkItemStatusToAzureStorageTableEntityAdapter> ?? queryResult.ToList();
            if (!itemDeleted.Any())
            {
                return;
            }

            // All records in the job's partition are removed, including the controller item and
            // any items added later.
            this.workItemStatusAzureStorageTable.Delete(itemDeleted);
        }

        #region IWorkItemStatusService implementation

        /// <summary>
        /// Update work time, progress and message for a work item listed for a job.
        /// </summary>
        /// <param name="workItemInfo">
        /// The work item info containing information about a work item, 
        /// for example job id, work item id (task id), work time, progress and message.
        /// </param>
        public void UpdateWorkItemStatus(WorkItemInfo workItemInfo)
        {
            string jobId = workItemInfo.JobId;
            string itemId = workItemInfo.Id;

            // Partition is the job id and row key is the item id, so at most one record matches.
            AzureTableQuery<WorkItemStatusToAzureStorageTableEntityAdapter> query =
                AzureTableQuery<WorkItemStatusToAzureStorageTableEntityAdapter>.Select()
                    .Where(TableFilter.Partition(jobId).And(TableFilter.RowKey(itemId)));

            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to perform work item status updates.");
            }

            var itemStatus = this.workItemStatusAzureStorageTable.ExecuteQuery(query).FirstOrDefault();
            if (itemStatus == null)
            {
                // An unknown item gets a new record built from a copy of the info, so the caller's
                // object is not shared with the entity.
                itemStatus = new WorkItemStatusToAzureStorageTableEntityAdapter(new WorkItemStatusEntity(workItemInfo.Clone()));
            }
            else
            {
                // Only state, progress, message and duration are overwritten. ParentId and the
                // keys of the stored record are kept.
                WorkStatus state = workItemInfo.Status;
                double progress = workItemInfo.Progress;
                string message = workItemInfo.Message;

                itemStatus.State = (int)state;
                itemStatus.Progress = progress;
                itemStatus.Message = message;
                itemStatus.TaskDuration = workItemInfo.WorkDuration;
            }

            this.workItemStatusAzureStorageTable.AddOrUpdate(itemStatus);
        }

        /// <summary>
        /// Update several work items status information, one transaction per job
        /// </summary>
        /// <param name="workItemInfos">
        /// The info about work items that are about to be updated. 
        /// </param>
        public void UpdateWorkItemStatus(IEnumerable<WorkItemInfo> workItemInfos)
        {
            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to perform work item status updates.");
            }

            // The input is enumerated once; each job's items are then written in their own
            // transaction because a batch covers a single partition.
            WorkItemInfo[] collection = workItemInfos.ToArray();
            string[] jobIdList = collection.Select(wi => wi.JobId).Distinct().ToArray();
            foreach (var jobId in jobIdList)
            {
                IEnumerable<WorkItemInfo> items = collection.Where(wi => wi.JobId == jobId);
                var query = AzureTableQuery<WorkItemStatusToAzureStorageTableEntityAdapter>.Select()
                    .Where(TableFilter.Partition(jobId));
                // Loads the whole partition once per job instead of one query per item.
                // ToDictionary throws on a duplicate TaskId.
                Dictionary<string, WorkItemStatusToAzureStorageTableEntityAdapter> existingItems
                    = this.workItemStatusAzureStorageTable.ExecuteQuery(query).ToDictionary(t => t.TaskId);

                using (AzureStorageTableTransaction batch = this.workItemStatusAzureStorageTable.BeginTransaction())
                {
                    foreach (var workItemInfo in items)
                    {
                        // The lookup is by TaskId and must match the row key used when the record
                        // was created, or an existing record would be added a second time.
                        WorkItemStatusToAzureStorageTableEntityAdapter itemStatus =
                            existingItems.ContainsKey(workItemInfo.Id) ?
                            existingItems[workItemInfo.Id] : null;

                        if (itemStatus == null)
                        {
                            itemStatus = new WorkItemStatusToAzureStorageTableEntityAdapter(new WorkItemStatusEntity(workItemInfo.Clone()));
                        }
                        else
                        {
                            itemStatus.State = (int)workItemInfo.Status;
                            itemStatus.Progress = workItemInfo.Progress;
                            itemStatus.Message = workItemInfo.Message;
                            itemStatus.TaskDuration = workItemInfo.WorkDuration;
                        }

                        batch.AddOrUpdate(itemStatus);
                    }

                    // One commit per job: a failure in a later job leaves the earlier jobs'
                    // updates in place.
                    batch.Commit();
                }
            }
        }
        #endregion

        #region IJobStatusService interface implementation

        /// <summary>
        /// Update job status information - overall job progress, message, jobs state and total computing time.
        /// </summary>
        /// <param name="jobInfo">
        /// The job info containing information about a job, work items belong to this job will not be updated. 
        /// The job to be updated is identified via the JobId property of the given data transfer object.
        /// </param>
        void IJobStatusPublisher.UpdateJobStatus(JobInfo jobInfo)
        {
            if (this.jobStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to perform job status updates.");
            }

            // The user id narrows the search to one partition; if it is null, every partition is
            // searched for the job id.
            JobStatusToAzureStorageTableEntityAdapter jobStatus = GetJobStatusRecord(jobInfo.JobId, jobInfo.UserId);
            if (jobStatus == null)
            {
                throw new ArgumentException("No status record for job " + jobInfo.JobId + " found");
            }

            jobStatus.State = (int)jobInfo.Status;
            jobStatus.Progress = jobInfo.Progress;
            jobStatus.Message = jobInfo.Message;
            jobStatus.TotalComputeSeconds = jobInfo.TotalComputeSeconds;
            // An unset completion time (the DateTime default) is replaced by the current UTC time,
            // so each status update stamps a time even while the job is still running.
            jobStatus.CompletionTime = jobInfo.CompletionTime > default(DateTime) ? jobInfo.CompletionTime : DateTime.UtcNow;

            this.jobStatusAzureStorageTable.Update(jobStatus);
        }

        /// <summary>
        /// Get the information about jobs added to the system by the given user identifier.
        /// </summary>
        /// <param name="userId">The custom user identifier</param>
        /// <returns>Returns job information created by this user</returns>
        public IEnumerable<JobInfo> GetJobs(string userId)
        {
            if (this.jobStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access job status.");
            }

            // Job records are partitioned by user id, so this reads one partition only.
            AzureTableQuery<JobStatusToAzureStorageTableEntityAdapter> query =
                this.jobStatusAzureStorageTable.Select().Where(TableFilter.Partition(userId));

            // The query runs lazily each time the result is enumerated.
            return this.jobStatusAzureStorageTable.ExecuteQuery(query).Select(j => new JobInfo()
            {
                JobId = j.JobId,
                UserId = j.UserId,
                PoolId = j.PoolId,
                EnvironmentId = j.EnvironmentId,
                ServiceName = j.ServiceName,
                JobName = j.JobName,
                ClientReference = j.ClientReference,
                Progress = j.Progress,
                Message = j.Message,
                Status = (WorkStatus)j.State,
                TotalComputeSeconds = j.TotalComputeSeconds,
                StartTime = j.StartTime,
                CompletionTime = j.CompletionTime
            });
        }

        /// <summary>
        /// Get the information about a job by job identifier.  Will search all jobs if a user ID is not specified.
        /// </summary>
        /// <param name="jobId">The custom job identifier</param>
        /// <param name="userId">The optional custom user identifier, used to make the search more efficient</param>
        /// <returns>Returns job information</returns>
        public JobInfo GetJobStatus(string jobId, string userId = null)
        {
            if (this.jobStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access job status.");
            }

            // Returns null, not an exception, for an unknown job.
            JobStatusToAzureStorageTableEntityAdapter jsa = GetJobStatusRecord(jobId, userId);
            if (jsa == null)
            {
                return null;
            }

            return new JobInfo()
            {
                JobId = jobId,
                UserId = jsa.UserId,
                PoolId = jsa.PoolId,
                EnvironmentId = jsa.EnvironmentId,
                ServiceName = jsa.ServiceName,
                JobName = jsa.JobName,
                ClientReference = jsa.ClientReference,
                Progress = jsa.Progress,
                Message = jsa.Message,
                Status = (WorkStatus)jsa.State,
                TotalComputeSeconds = jsa.TotalComputeSeconds,
                StartTime = jsa.StartTime,
                CompletionTime = jsa.CompletionTime
            };
        }

        /// <summary>
        /// Get the progress and message information for the child work items of a work item that belongs to the job with the specified job ID
        /// </summary>
        /// <param name="jobId">The identifier of the job that the work items belong to</param>
        /// <param name="itemId">
        /// The identifier of the parent work item whose children are returned
        /// </param>
        /// <param name="notCompletedOnly">
        /// Whether only work items that are not completed or failed are returned
        /// </param>
        /// <returns>
        /// Returns the progress information 
        /// </returns>
        public IEnumerable<WorkItemInfo> GetPartItemInfo(string jobId, string itemId, bool notCompletedOnly = true)
        {
            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access work item status.");
            }

            // By default items whose state is Completed, CompletedWithFailures or Failed are left
            // out, so only pending or running children of itemId come back.
            AzureTableQuery<WorkItemStatusToAzureStorageTableEntityAdapter> query
                = notCompletedOnly
                    ? this.workItemStatusAzureStorageTable.Select().Where(
                        TableFilter.Partition(jobId).And(TableFilter.Equal(nameof(WorkItemStatusEntity.ParentId), itemId)).
                            And(TableFilter.NotEqual(nameof(WorkItemStatusEntity.State), (int) WorkStatus.Completed)).
                            And(TableFilter.NotEqual(nameof(WorkItemStatusEntity.State), (int) WorkStatus.CompletedWithFailures)).
                            And(TableFilter.NotEqual(nameof(WorkItemStatusEntity.State), (int) WorkStatus.Failed)))
                    : this.workItemStatusAzureStorageTable.Select().Where(
                        TableFilter.Partition(jobId).And(TableFilter.Equal(nameof(WorkItemStatusEntity.ParentId), itemId)));

            IEnumerable<WorkItemStatusToAzureStorageTableEntityAdapter> tuple;
            tuple = this.workItemStatusAzureStorageTable.ExecuteQuery(query);

            // The result is lazy; the table is read when the caller enumerates it.
            return tuple.Select(t => new WorkItemInfo()
            {
              Id = t.TaskId, 
              JobId = jobId,
              ParentId = t.ParentId,
              Progress = t.Progress,
              Status = (WorkStatus) t.State,
              Message = t.Message,
              WorkDuration = t.TaskDuration
            });
        }

        /// <summary>
        /// Returns every status record stored for the job, including the controller item, read
        /// lazily from the job's partition.
        /// </summary>
        public IEnumerable<WorkItemInfo> GetJobItemInfo(string jobId)
        {
            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access work item status.");
            }

            AzureTableQuery<WorkItemStatusToAzureStorageTableEntityAdapter> query =
                this.workItemStatusAzureStorageTable.Select().Where(TableFilter.Partition(jobId));

            return this.workItemStatusAzureStorageTable.ExecuteQuery(query).Select(t => new WorkItemInfo()
            {
                Id = t.TaskId,
                JobId = jobId,
                ParentId = t.ParentId,
                Progress = t.Progress,
                Status = (WorkStatus)t.State,
                Message = t.Message,
                WorkDuration = t.TaskDuration
            });
        }

        /// <summary>
        /// Add a work item to a preexisting job that has already been submitted to the system
        /// </summary>
        /// <param name="job">The job that the work item will be assigned to</param>
        /// <param name="work">The work item to be added to an existing job</param>
        public void AddWorkToJob(Job job, WorkItem work)
        {
            // All records for the new work tree go into one transaction; an id that already has a
            // record makes the Add fail.
            using (AzureStorageTableTransaction batch = this.workItemStatusAzureStorageTable.BeginTransaction())
            {
                work.Traverse((p, ch) =>
                {
                    var status = CreateWorkItemStatusEntity(job, p, ch);
                    batch.Add(new WorkItemStatusToAzureStorageTableEntityAdapter(status));
                });

                batch.Commit();
            }
        }
        /// <summary>
        /// Get the progress and message information for a specific work item
        /// </summary>
        /// <param name="jobId">The job identifier</param>
        /// <param name="itemId">The work item identifier for which the information is returned</param>
        /// <returns>The work item information or null if the work item is not found</returns>
        public WorkItemInfo GetWorkItemInfo(string jobId, string itemId)
        {
            if (this.workItemStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access work item status.");
            }

            AzureTableQuery<WorkItemStatusToAzureStorageTableEntityAdapter> query =
                this.workItemStatusAzureStorageTable.Select().
                Where(TableFilter.Partition(jobId).And(TableFilter.RowKey(itemId)));

            var workItem = this.workItemStatusAzureStorageTable.ExecuteQuery(query).FirstOrDefault();
            if (workItem == null)
            {
                return null;
            }

            return new WorkItemInfo()
            {
                Id = itemId, 
                JobId = jobId,
                ParentId = workItem.ParentId,
                Progress = workItem.Progress,
                Status = (WorkStatus) workItem.State,
                Message = workItem.Message,
                WorkDuration = workItem.TaskDuration
            };
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Create a status entity object for a work item in a job
        /// </summary>
        /// <param name="job">The job that the work items belongs to</param>
        /// <param name="parent">The parent work item</param>
        /// <param name="child">The work item for which the status record should be created</param>
        /// <returns>The work item status record</returns>
        private static WorkItemStatusEntity CreateWorkItemStatusEntity(Job job, IFlowModelItem parent, IFlowModelItem child)
        {
            // A new record starts with state 0, progress 0 and message "Pending". If no parent is
            // given, the child's own ParentId is used.
            return new WorkItemStatusEntity(
                job.JobId,
                child.Id,
                default(int),
                default(double),
                "Pending",
                parent?.Id ?? child.ParentId);
        }

        private void CreateJobStatusRecord(Job job)
        {
            if (this.jobStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access job status.");
            }

            // The record is created in the Pending state before being stored; Add fails if a
            // record for this user and job already exists.
            JobStatusEntity jobStatus = new JobStatusEntity(job);
            jobStatus.UpdateState(WorkStatus.Pending);
            JobStatusToAzureStorageTableEntityAdapter jobStatusEntity = new JobStatusToAzureStorageTableEntityAdapter(jobStatus);
            jobStatusAzureStorageTable.Add(jobStatusEntity);
        }

        /// <summary>
        /// Take the user ID into account while searching for job status records
        /// Especially important if we have similar job IDs due to old jobs having been imported together with new ones.
        /// </summary>
        /// <param name="jobId">The job ID</param>
        /// <param name="userId">The user ID</param>
        /// <returns>The job status entity</returns>
        private JobStatusToAzureStorageTableEntityAdapter GetJobStatusRecord(string jobId, string userId)
        {
            if (this.jobStatusAzureStorageTable == null)
            {
                throw new InvalidOperationException("Not configured to access job status.");
            }

            // Without a user id only the row key is matched across all partitions, and when job
            // ids repeat across users the first match is returned.
            TableFilter tableFilter =
                userId == null
                    ? TableFilter.RowKey(jobId)
                    : TableFilter.Partition(userId).And(TableFilter.RowKey(jobId));

            AzureTableQuery<JobStatusToAzureStorageTableEntityAdapter> query =
                this.jobStatusAzureStorageTable.Select().Where(tableFilter);

            return this.jobStatusAzureStorageTable.ExecuteQuery(query).FirstOrDefault();
        }

        #endregion
    }
}
