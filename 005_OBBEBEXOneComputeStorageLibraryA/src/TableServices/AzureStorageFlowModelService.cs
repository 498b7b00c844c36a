/*
 * Stores flow model items of type T in a single Azure table and reads them back. Saving wraps each
 * item in a table entity adapter, and reading extracts the stored JSON and deserializes it into T.
 * Single-item reads look up the job id as partition key and the work item id as row key. Bulk
 * reads and deletes go through GetQuery, which builds the filter, and GetEntities, which runs it.
 * The constructor calls Initialize before anything else, because every method goes through the
 * table helper that Initialize creates.
 */
using System;
using System.Composition;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO.Compression;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
using OBBEBEX.One.Compute.StorageLibrary.Azure.TableEntityAdapters;
using OBBEBEX.One.Compute.StorageLibrary.Entities;
using OBBEBEX.One.Compute.StorageLibrary.Services;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    /// <summary>
    /// Abstract because the table name comes from each subclass's constructor, while this class
    /// holds all of the storage logic for any class type implementing IFlowModelItem.
    /// </summary>
    public abstract class AzureStorageFlowModelService<T> : StorageFlowModelService, IFlowModelStorageService<T> where T : class, IFlowModelItem
    {
        const int PropertyLengthLimit = 65536;

        /// <summary>
        /// Created once in Initialize and used by every read, write and delete, so it must be set
        /// before any method runs.
        /// </summary>
        AzureStorageTableHelper<FlowModelItemToAzureStorageTableEntityAdapter> itemsAzureStorageTable;

        protected AzureStorageFlowModelService(string storageConnectionString, string tableName, ISerializationBinder serializationBinder = null) : base(serializationBinder)
        {
            Initialize(storageConnectionString, tableName);
        }

        // ###### CONCRETE PROPERTIES ###### //
        #region Concrete Properties

        public string StorageConnectionString { get; private set; }

        #endregion

        // ###### PUBLIC METHODS ###### //
        #region Item

        public T GetItem(string jobId, string workItemId)
        {
            // Filters on both partition and row key, so at most one entity is expected and the
            // first match is taken.
            AzureTableQuery<FlowModelItemToAzureStorageTableEntityAdapter> query =
                this.itemsAzureStorageTable.Select().Where(
                    TableFilter
                        .Partition(jobId)
                        .And(
                            TableFilter
                                .RowKey(workItemId)));

            FlowModelItemToAzureStorageTableEntityAdapter tableEntity =
                this.itemsAzureStorageTable.ExecuteQuery(query).FirstOrDefault();
            // A missing item yields null instead of an exception, so callers must check the
            // result.
            if (tableEntity == null)
                return null;

            // The stored JSON is turned back into T with the flow model serialization binder, so
            // only flow model types are bound.
            return StorageFlowModelService.DeserializeObjectFromJson<T>(tableEntity.ExtractWorkItemContentAsJson());
        }

        /// <summary>
        /// Runs the same key lookup as GetItem, but awaits the query instead of blocking.
        /// </summary>
        public async Task<T> GetItemAsync(string jobId, string workItemId)
        {
            AzureTableQuery<FlowModelItemToAzureStorageTableEntityAdapter> query =
                this.itemsAzureStorageTable
                .Select()
                .Where(
                    TableFilter
                        .Partition(jobId)
                        .And(
                            TableFilter
                                .RowKey(workItemId)));

            FlowModelItemToAzureStorageTableEntityAdapter tableEntity =
                (await this.itemsAzureStorageTable.ExecuteQueryAsync(query)).FirstOrDefault();

            if (tableEntity == null)
                return null;

            return StorageFlowModelService.DeserializeObjectFromJson<T>(tableEntity.ExtractWorkItemContentAsJson());
        }

        /// <summary>
        /// An iterator, so no query runs until the caller enumerates the result, and each entity's
        /// JSON is deserialized only as it is reached.
        /// </summary>
        public IEnumerable<T> GetItems(string jobId, string parentId = null, int batchNumber = 0)
        {
            var entites = this.GetEntities(jobId, parentId, batchNumber);

            foreach (var entity in entites)
                yield return StorageFlowModelService.DeserializeObjectFromJson<T>(entity.ExtractWorkItemContentAsJson());
        }

        /// <summary>
        /// Builds lightweight property records from the entity's columns without deserializing the
        /// stored JSON content.
        /// </summary>
        public IEnumerable<FlowModelItemProperties> GetItemProperties(string jobId, string parentId = null, int batchNumber = 0)
        {
            var entites = this.GetEntities(jobId, parentId, batchNumber);

            foreach (var entity in entites)
                yield return new FlowModelItemProperties(
                    entity.JobId, entity.WorkItemId, entity.Tag, entity.ParentId, entity.BatchNumber);
        }

        public async Task SaveItemAsync(T workItem)
        {
            await this.itemsAzureStorageTable.AddOrUpdateAsync(AzureStorageFlowModelService<T>.CreateEntityWrapper(workItem));
            await Task.Delay(0);
        }

        /// <summary>
        /// Every item is queued into one transaction, and a single commit follows once all of them
        /// are added.
        /// </summary>
        public async Task SaveItemsAsync(IEnumerable<T> workItems)
        {
            using (var transaction = this.itemsAzureStorageTable.BeginTransaction())
            {
                foreach (var item in workItems)
                    transaction.AddOrUpdate(AzureStorageFlowModelService<T>.CreateEntityWrapper(item));

                await transaction.CommitAsync();
            }

            await Task.Delay(0);
        }

        /// <summary>
        /// Passing a null parent id selects the job's whole partition, so every item of the job is
        /// deleted whatever its parent or batch.
        /// </summary>
        public async Task DeleteItemsAsync(string jobId)
        {
            var entities = this.GetEntities(jobId, null, 0);

            this.itemsAzureStorageTable.Delete(entities);

            await Task.Delay(0);
        }

        #endregion

        // ###### STATIC HELPER METHODS ###### //
        #region Static Helper methods

        private static IEnumerable<string> Chunk(string str, int chunkSize)
        {
            for (int i = 0; i < str.Length; i += chunkSize)
                yield return str.Substring(i, Math.Min(chunkSize, str.Length - i));
        }

        /// <summary>
        /// Both save paths use this helper, so every item is stored through a FlowModelItemEntity
        /// wrapped in the table adapter.
        /// </summary>
        private static FlowModelItemToAzureStorageTableEntityAdapter CreateEntityWrapper(T item)
        {
            return new FlowModelItemToAzureStorageTableEntityAdapter(new FlowModelItemEntity(item));
        }

        #endregion

        // ###### PRIVATE METHODS ###### //
        #region Private Methods

        private void Initialize(string storageConnectionString, string tableName)
        {
            // Kept as a property so the connection string stays readable after construction.
            this.StorageConnectionString = storageConnectionString;
            AccountInfo itemAccountInfo = new AccountInfo(storageConnectionString);
            this.itemsAzureStorageTable = new AzureStorageTableHelper<FlowModelItemToAzureStorageTableEntityAdapter>(tableName, itemAccountInfo);
        }

        private IEnumerable<FlowModelItemToAzureStorageTableEntityAdapter> GetEntities(string jobId, string parentId = null, int batchNumber = 0)
        {
            AzureTableQuery<FlowModelItemToAzureStorageTableEntityAdapter> query = 
                this.GetQuery(jobId, parentId, batchNumber);

            return this.itemsAzureStorageTable.ExecuteQuery(query);
        }

        /// <summary>
        /// Picks a filter by how many arguments are given. Example: with parentId null, the whole
        /// partition jobId is returned and batchNumber is ignored. With parentId "p1" and
        /// batchNumber 0, the filter is partition plus ParentId equal to "p1". With parentId "p1"
        /// and batchNumber 3, BatchNumber equal to 3 is added as well.
        /// </summary>
        private AzureTableQuery<FlowModelItemToAzureStorageTableEntityAdapter> GetQuery(string jobId, string parentId, int batchNumber)
        {
            if (parentId == null)
                return this.itemsAzureStorageTable.Select().
                    Where(
                        TableFilter
                            .Partition(jobId));

            // A batch number of 0 means any batch here, so items with batch 0 cannot be selected
            // on their own.
            if (batchNumber == 0)
                return this.itemsAzureStorageTable.Select().
                    Where(
                        TableFilter
                            .Partition(jobId)
                            .And(
                                TableFilter
                                    .Equal(@"ParentId", parentId)));

            return this.itemsAzureStorageTable.Select().
                Where(
                    TableFilter
                        .Partition(jobId)
                        .And(
                            TableFilter
                                .Equal(@"ParentId", parentId))
                        .And(
                            TableFilter
                                .Equal(@"BatchNumber", batchNumber)));
        }

        #endregion
    }
}
