/*
 * Tracks dynamic work started for a job and waits until it settles. AddWorkTask keeps the task in
 * memory and removes the work's row from the worktoschedule table. WaitForDynamicWorkToComplete
 * polls that table until the job's partition is empty, then awaits every kept task and folds their
 * results into the job state.
 */
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobStatus;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
using OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    public class AzureDynamicWorkMonitor : IDynamicWorkMonitor
    {
        private readonly AzureStorageTableHelper<ScheduleWorkToAzureStorageTableEntityAdapter> workToScheduleTable;

        /// <summary>
        /// Tasks registered by AddWorkTask over the monitor's lifetime; nothing removes them.
        /// </summary>
        private readonly List<Task<WorkStatus>> dynamicWork = new List<Task<WorkStatus>>();
        
        public AzureDynamicWorkMonitor(string connectionString)
        {
            workToScheduleTable = new AzureStorageTableHelper<ScheduleWorkToAzureStorageTableEntityAdapter>(nameof(PartitionKeys.WorkToSchedule).ToLowerInvariant(),
                new Account.AccountInfo(connectionString));
        }

        public void AddWorkTask(string workId, Task<WorkStatus> dynamicWorkTask)
        {
            Console.WriteLine($"Adding task for scheduling dynamic work id {workId}.");

            try
            {
                dynamicWork.Add(dynamicWorkTask);
                
                // Looks up the row key across all partitions and deletes the first match.
                var query = workToScheduleTable.GetRow(workId);
                var storageKeys = workToScheduleTable.ExecuteQuery(query).FirstOrDefault();
                workToScheduleTable.Delete(storageKeys);
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error: {e}");
                throw;
            }
        }

        public WorkStatus WaitForDynamicWorkToComplete(Job job, WorkStatus state)
        {
            // Rows are partitioned by job id, so this loops until no row for the job remains,
            // checking every 10 seconds with no timeout.
            while(true)
            {
                var query = workToScheduleTable.GetPartition(job.JobId);
                var result = workToScheduleTable.ExecuteQuery(query);

                if (!result.Any())
                    break;

                Task.Delay(TimeSpan.FromSeconds(10)).GetAwaiter().GetResult();
            }

            if (dynamicWork.Count == 0)
            {
                return state;
            }

            Task.WhenAll(dynamicWork).GetAwaiter().GetResult();
            // Failed or Cancelled from the first task in list order that has one overrides state;
            // otherwise the incoming state is returned.
            foreach (var task in dynamicWork)
            {
                var dynamicWorkState = task.GetAwaiter().GetResult();
                if (dynamicWorkState == WorkStatus.Failed)
                {
                    state = WorkStatus.Failed;
                    break;
                }

                if (dynamicWorkState == WorkStatus.Cancelled)
                {
                    state = WorkStatus.Cancelled;
                    break;
                }
            }

            return state;
        }
    }
}
