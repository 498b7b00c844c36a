/*
 * Groups table writes into per-partition batches and submits each batch as one Azure table
 * transaction. Add, AddOrUpdate, Update and Delete only queue actions through GetOperation, and
 * nothing reaches storage until Commit or CommitAsync runs. Each commit flushes the pending
 * batches together with any already-full ones, then resets both collections so the object can be
 * reused. Batches for different partitions, or overflow batches of one partition, are separate
 * transactions, so a commit is atomic per batch rather than as a whole.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Azure.Data.Tables;
using OBBEBEX.One.Compute.Core.Extensions;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    /// <summary>
    /// Provides an entire transaction, optionally spanning multiple batches within a partition key.
    /// </summary>
    public class AzureStorageTableTransaction : IDisposable
    {
        private readonly TableClient tableClient;
        private readonly int degreeOfParallelism;
        /// <summary>
        /// Holds the batch still being filled for each partition key, since one table transaction
        /// may only touch a single partition.
        /// </summary>
        private Dictionary<string, DataTableBatchOperation> batchOperations;
        /// <summary>
        /// Holds batches that reached the size limit in GetOperation and wait for the next commit.
        /// </summary>
        private List<DataTableBatchOperation> fullBatches;

        public AzureStorageTableTransaction(TableClient tableClient, int degreeOfParallelism = 10)
        {
            this.tableClient = tableClient;
            this.degreeOfParallelism = degreeOfParallelism;
            this.batchOperations = new Dictionary<string, DataTableBatchOperation>();
            this.fullBatches = new List<DataTableBatchOperation>();
        }

        public void Commit()
        {
            foreach (var batch in batchOperations.Values)
            {
                fullBatches.Add(batch);
            }

            batchOperations.Clear();

            batchOperations = new Dictionary<string, DataTableBatchOperation>();

            // Runs the submissions on the thread pool without the degreeOfParallelism bound and
            // blocks until all finish. A failed submission surfaces as an AggregateException from
            // ForEach.
            _ = Parallel.ForEach(fullBatches,
                op =>
                {
                    tableClient.SubmitTransactionAsync(op).GetAwaiter().GetResult();
                }
            );

            fullBatches = new List<DataTableBatchOperation>();
        }

        public async Task CommitAsync()
        {
            foreach (var batch in batchOperations.Values)
            {
                fullBatches.Add(batch);
            }

            batchOperations.Clear();

            batchOperations = new Dictionary<string, DataTableBatchOperation>();

            // Passes degreeOfParallelism to ForEachAsync as its limit on concurrent submissions.
            await fullBatches.ForEachAsync(async op => await tableClient.SubmitTransactionAsync(op), degreeOfParallelism);

            fullBatches = new List<DataTableBatchOperation>();
        }

        public void Add(ITableEntity entity)
        {
            var operation = this.GetOperation(entity);
            var tableAction = new TableTransactionAction(TableTransactionActionType.Add, entity);

            operation.Add(tableAction);
        }

        public void AddOrUpdate(ITableEntity entity)
        {
            var operation = this.GetOperation(entity);
            var tableAction = new TableTransactionAction(TableTransactionActionType.UpsertReplace, entity);

            operation.Add(tableAction);
        }

        public void Update(ITableEntity entity)
        {
            var operation = this.GetOperation(entity);
            var tableAction = new TableTransactionAction(TableTransactionActionType.UpdateReplace, entity);

            operation.Add(tableAction);
        }

        public void Delete(ITableEntity entity)
        {
            var operation = GetOperation(entity);
            var tableAction = new TableTransactionAction(TableTransactionActionType.Delete, entity);

            operation.Add(tableAction);
        }

        /// <summary>
        /// Drops only the pending batches; full batches queued before Dispose stay in fullBatches.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.batchOperations.Clear();
        }

        private DataTableBatchOperation GetOperation(ITableEntity entity)
        {
            if (!this.batchOperations.ContainsKey(entity.PartitionKey))
            {
                this.batchOperations.Add(entity.PartitionKey, new DataTableBatchOperation());
            }

            var batch = this.batchOperations[entity.PartitionKey];

            // For example, with a limit of N, the (N+1)th action for a partition moves the full
            // batch aside and starts a fresh one, so that partition commits as two transactions.
            if (batch.Count == Constants.MaxTableSaveBatchSize)
            {
                fullBatches.Add(batch);
                batch = this.batchOperations[entity.PartitionKey] = new DataTableBatchOperation();
            }

            return batch;
        }
    }
}
