using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using JobProperties = OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
using OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters;
using OBBEBEX.One.Compute.StorageLibrary.Table;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Azure;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    /// <summary>
    /// Job Properties Service
    /// </summary>
    /// <seealso cref="OBBEBEX.One.Compute.Core.JobProperties.IJobPropertiesService" />
    public class AzureStorageJobPropertiesService : IJobPropertiesService
    {
        /// <summary>
        /// Job rows and work item rows live in separate tables, and each can sit in a different
        /// storage account.
        /// </summary>
        readonly AzureStorageTableHelper<JobPropertiesToAzureStorageTableEntityAdapter> jobPropertiesTable;
        readonly AzureStorageTableHelper<WorkItemPropertiesToAzureStorageTableEntityAdapter> workItemPropertiesTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureStorageJobPropertiesService"/> class.
        /// </summary>
        /// <param name="globalAccountInfo">The global account information.</param>
        /// <param name="localAccountInfo">The local account information.</param>
        public AzureStorageJobPropertiesService(AccountInfo globalAccountInfo,AccountInfo localAccountInfo)
        {
            // Job properties go to the global account and work item properties to the local one.
            this.jobPropertiesTable = new AzureStorageTableHelper<JobPropertiesToAzureStorageTableEntityAdapter>("jobproperties", globalAccountInfo);
            this.workItemPropertiesTable = new AzureStorageTableHelper<WorkItemPropertiesToAzureStorageTableEntityAdapter>("workitemproperties", localAccountInfo);
        }

        /// <summary>
        /// Saves the job properties asynchronous.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <returns>A Task</returns>
        public async Task SaveJobPropertiesAsync(Job job)
        {
            // The job row write starts first and runs alongside the work item writes. Both are
            // awaited before the method returns.
            JobPropertiesToAzureStorageTableEntityAdapter jobPropertiesEntity = new JobPropertiesToAzureStorageTableEntityAdapter(new JobProperties.JobProperties(job));

            // Start saving JobProperties while the WorkItems are saved
            Task jobPropertiesUpdateTask = this.jobPropertiesTable.AddOrUpdateAsync(jobPropertiesEntity);

            // Save WorkItemProperties
            await this.SaveWorkItemProperties(job.Work);

            // Wait until job properties have been updated
            await jobPropertiesUpdateTask;
        }

        /// <summary>
        /// Saves the work item properties to Table Storage
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <returns>A Task</returns>
        public async Task SaveWorkItemProperties(WorkItem workItem)
        {
            // Every work item in the tree is written in one transaction, so they are committed
            // together.
            using (var operation = this.workItemPropertiesTable.BeginTransaction())
            {
                // The callback is called with a parent and a child. Only the child is stored, so
                // whether the root itself is written depends on how Traverse calls the callback.
                workItem.Traverse(
                        new System.Action<WorkItem, WorkItem>((_, ch)
                            =>
                        {
                            WorkItemPropertiesToAzureStorageTableEntityAdapter item = new WorkItemPropertiesToAzureStorageTableEntityAdapter(new WorkItemProperties(ch));
                            operation.AddOrUpdate(item);
                        }
                    ),
                    null);

                // Work item rows are committed only here, after the whole tree has been visited.
                await operation.CommitAsync();
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Updates the job properties asynchronous.
        /// </summary>
        /// <param name="jobProperties">The job properties.</param>
        /// <returns>A Task</returns>
        public async Task UpdateJobPropertiesAsync(JobProperties.JobProperties jobProperties)
        {
            // ETag.All makes the update unconditional. It overwrites the stored row even if
            // someone else changed it after it was read.
            JobPropertiesToAzureStorageTableEntityAdapter jobPropertiesEntity = new JobPropertiesToAzureStorageTableEntityAdapter(jobProperties)
            {
                ETag = global::Azure.ETag.All
            };

            await this.jobPropertiesTable.UpdateAsync(jobPropertiesEntity);
        }

        
        /// <summary>
        /// Gets the job properties asynchronous.
        /// </summary>
        /// <param name="tableFilter">The table filter.</param>
        /// <returns><see cref="IEnumerable{JobProperties.JobProperties}"/></returns>
        public async Task<IEnumerable<JobProperties.JobProperties>> GetJobPropertiesUsingTableFilterAsync(string tableFilter)
        {
            // The filter string is passed straight to the table query, so it must already be valid
            // table filter syntax.
            return (await this.GetJobPropertiesEntitiesUsingTableFilterAsync(tableFilter)).Select(entity => entity.Unwrap());
        }

        
        
        /// <summary>
        /// Gets the job properties asynchronous.
        /// </summary>
        /// <param name="tableFilter">The table filter.</param>
        /// <param name="continuationToken">The continuation token.</param>
        /// <returns><see cref="(IEnumerable{JobProperties.JobProperties},string)"/></returns>
        public async Task<(IEnumerable<JobProperties.JobProperties>, string)> GetJobPropertiesUsingTableFilterInSegmentsAsync(string tableFilter, string continuationToken = null)
        {
            // The returned token is passed back in to get the next page. A null token asks for the
            // first page.
            var result = await this.GetJobPropertiesEntitiesUsingTableFilterInSegmentsAsync(tableFilter, continuationToken);
            return (result.Results.Select(entity=>entity.Unwrap()), result.ContinuationToken);
        }

        /// <summary>
        /// Gets the job properties from the specified user asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns><see cref="IEnumerable{JobProperties.JobProperties}"/></returns>
        public async Task<IEnumerable<JobProperties.JobProperties>> GetJobPropertiesForUserAsync(string userId)
        {
            // Job rows are partitioned by user id, so this reads one whole partition.
            return (await this.GetJobPropertiesEntitiesForUserAsync(userId)).Select(entity => entity.Unwrap());
        }

        /// <summary>
        /// Gets the job properties from the specified user asynchronously and in continued segements.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="continuationToken">The continuation token.</param>
        /// <returns><see cref="(IEnumerable{JobProperties.JobProperties}, Continuation Token)"/></returns>
        public async Task<(IEnumerable<JobProperties.JobProperties>, string)> GetJobPropertiesForUserInSegmentsAsync(string userId, string continuationToken = null)
        {
            var result = await this.GetJobPropertiesEntitiesForUserInSegmentsAsync(userId, continuationToken);
            return (result.Results.Select(entity => entity.Unwrap()), result.ContinuationToken);
        }

        /// <summary>
        /// Gets the job properties from the specified user in continued segements.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="continuationToken">The continuation token.</param>
        /// <returns><see cref="(IEnumerable{JobProperties.JobProperties}, Continuation Token)"/></returns>
        public (IEnumerable<JobProperties.JobProperties>, string) GetJobPropertiesForUserInSegments(string userId, string continuationToken = null)
        {
            var result = this.GetJobPropertiesEntitiesForUserInSegments(userId, continuationToken);
            return (result.Results.Select(entity => entity.Unwrap()), result.ContinuationToken);
        }

        /// <summary>
        /// Gets the job properties asynchronous.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns><see cref="JobProperties.JobProperties"/></returns>
        public async Task<JobProperties.JobProperties> GetJobPropertiesAsync(string jobId)
        {
            // A job that does not exist gives null.
            return (await this.GetJobPropertiesEntityAsync(jobId))?.Unwrap();
        }

        /// <summary>
        /// Gets the work item properties.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns><see cref="IEnumerable{WorkItemProperties}"/></returns>
        public async Task<IEnumerable<WorkItemProperties>> GetWorkItemProperties(string jobId)
        {
            return (await this.GetWorkItemPropertyEntitiesAsync(jobId)).Select(entity => entity.Unwrap());
        }

        /// <summary>
        /// Gets the work item properties.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="workItemId">The work item identifier.</param>
        /// <returns><see cref="WorkItemProperties"/></returns>
        public async Task<WorkItemProperties> GetWorkItemProperties(string jobId, string workItemId)
        {
            return (await this.GetWorkItemPropertyEntityAsync(jobId, workItemId))?.Unwrap();
        }

        /// <summary>
        /// Deletes the job properties asynchronous.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        public async Task DeleteJobPropertiesAsync(string jobId)
        {
            // Gather work items before deleting job due to key dependencies
            Task<JobPropertiesToAzureStorageTableEntityAdapter> jobTask = GetJobPropertiesEntityAsync(jobId);
            // Both lookups start before any delete, so the work item rows are found while the job
            // row still exists.
            Task<IEnumerable<WorkItemPropertiesToAzureStorageTableEntityAdapter>> wipTask = GetWorkItemPropertyEntitiesAsync(jobId);

            // If the job row is missing, only the job delete is skipped. Its work item rows are
            // still removed.
            if (await jobTask != null)
                await this.jobPropertiesTable.DeleteAsync(await jobTask);

            IEnumerable<WorkItemPropertiesToAzureStorageTableEntityAdapter> wipTaskResult = await wipTask;
            using (AzureStorageTableTransaction operation = this.workItemPropertiesTable.BeginTransaction())
            {
                // An empty result gives an empty transaction to commit.
                foreach (var entity in wipTaskResult)
                {
                    operation.Delete(entity);
                }

                await operation.CommitAsync();
            }
        }

        /// <summary>
        /// Gets the job properties entity asynchronous.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns><see cref="JobPropertiesToAzureStorageTableEntityAdapter"/></returns>
        async Task<JobPropertiesToAzureStorageTableEntityAdapter> GetJobPropertiesEntityAsync(string jobId)
        {
            // Filters on row key alone, across all user partitions. This scans the table, and the
            // first match is taken if more than one user has the same job id.
            AzureTableQuery<JobPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.jobPropertiesTable
                    .Select()
                    .Where(TableFilter.RowKey(jobId));

            return (await this.jobPropertiesTable.ExecuteQueryAsync(retrieveOperation)).FirstOrDefault();
        }

        /// <summary>
        /// Gets the job properties entities asynchronous.
        /// </summary>
        /// <param name="tableFilter">The table filter.</param>
        /// <returns><see cref="IEnumerable{JobPropertiesToAzureStorageTableEntity}"/></returns>
        async Task<IEnumerable<JobPropertiesToAzureStorageTableEntityAdapter>> GetJobPropertiesEntitiesUsingTableFilterAsync(string tableFilter)
        {
            AzureTableQuery<JobPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.jobPropertiesTable
                    .Select()
                    .Where(tableFilter);

            return await this.jobPropertiesTable.ExecuteQueryAsync(retrieveOperation);
        }

        /// <summary>
        /// Gets the job properties with the specified flow model as segmented collections asynchronously.
        /// </summary>
        /// <param name="tableFilter">The table filter.</param>
        /// <param name="continuationToken">The continuation token.</param>
        /// <returns><see cref="TableQueryResult{JobPropertiesToAzureStorageTableEntityAdapter}"/></returns>
        async Task<TableQueryResult<JobPropertiesToAzureStorageTableEntityAdapter>> GetJobPropertiesEntitiesUsingTableFilterInSegmentsAsync(string tableFilter, string continuationToken = null)
        {
            AzureTableQuery<JobPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.jobPropertiesTable
                    .Select()
                    .Where(tableFilter);

            return await this.jobPropertiesTable.ExecutePagedQueryAsync(retrieveOperation, continuationToken);
        }

        /// <summary>
        /// Gets the job properties for the specified user asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns><see cref="IEnumerable{JobPropertiesToAzureStorageTableEntityAdapter}"/></returns>
        private async Task<IEnumerable<JobPropertiesToAzureStorageTableEntityAdapter>> GetJobPropertiesEntitiesForUserAsync(string userId)
        {
            AzureTableQuery<JobPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.jobPropertiesTable
                    .Select()
                    .Where(TableFilter.Partition(userId));

            return await this.jobPropertiesTable.ExecuteQueryAsync(retrieveOperation);
        }

        /// <summary>
        /// Gets the job properties for the specified user in segments asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="continuationToken">The continuation token.</param>
        /// <returns><see cref="TableQueryResult{JobPropertiesToAzureStorageTableEntityAdapter}"/></returns>
        private async Task<TableQueryResult<JobPropertiesToAzureStorageTableEntityAdapter>> GetJobPropertiesEntitiesForUserInSegmentsAsync(string userId, string continuationToken = null)
        {
            AzureTableQuery<JobPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.jobPropertiesTable
                    .Select()
                    .Where(TableFilter.Partition(userId));

            return await this.jobPropertiesTable.ExecutePagedQueryAsync(retrieveOperation, continuationToken);
        }

        /// <summary>
        /// Gets the job properties for the specified user in segments.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="continuationToken">The continuation token.</param>
        /// <returns><see cref="TableQueryResult{JobPropertiesToAzureStorageTableEntityAdapter}"/></returns>
        private TableQueryResult<JobPropertiesToAzureStorageTableEntityAdapter> GetJobPropertiesEntitiesForUserInSegments(string userId, string continuationToken = null)
        {
            AzureTableQuery<JobPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.jobPropertiesTable
                    .Select()
                    .Where(TableFilter.Partition(userId));

            return this.jobPropertiesTable.ExecutePagedQuery(retrieveOperation, continuationToken);
        }

        /// <summary>
        /// Gets the work item properties entities asynchronous.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <returns><see cref="IEnumerable{WorkItemPropertiesToAzureStorageTableEntityAdapter}"/></returns>
        private async Task<IEnumerable<WorkItemPropertiesToAzureStorageTableEntityAdapter>> GetWorkItemPropertyEntitiesAsync(string jobId)
        {
            // Work item rows are partitioned by job id.
            AzureTableQuery<WorkItemPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.workItemPropertiesTable
                    .Select()
                    .Where(TableFilter.Partition(jobId));

            return (await this.workItemPropertiesTable.ExecuteQueryAsync(retrieveOperation));
        }

        /// <summary>
        /// Gets the work item properties entity asynchronous.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="workItemId">The work item identifier.</param>
        /// <returns><see cref="WorkItemPropertiesToAzureStorageTableEntityAdapter"/></returns>
        private async Task<WorkItemPropertiesToAzureStorageTableEntityAdapter> GetWorkItemPropertyEntityAsync(string jobId, string workItemId)
        {
            AzureTableQuery<WorkItemPropertiesToAzureStorageTableEntityAdapter> retrieveOperation =
                this.workItemPropertiesTable
                    .Select()
                    .Where(
                        TableFilter
                            .Partition(jobId)
                            .And(
                                TableFilter
                                    .RowKey(workItemId)));

            return (await this.workItemPropertiesTable.ExecuteQueryAsync(retrieveOperation)).FirstOrDefault();
        }
    }
}
