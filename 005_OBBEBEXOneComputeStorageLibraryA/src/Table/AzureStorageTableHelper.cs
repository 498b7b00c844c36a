using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Azure.Data.Tables;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
using OBBEBEX.One.Compute.StorageLibrary.Table;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    /// <summary>
    /// Provides methods and properties to access an Azure Table 
    /// </summary>
    public class AzureStorageTableHelper<TData> : ITableHelper<TData>, IDataTable<TData> where TData : class, ITableEntity, new()
    {
        /// <summary>
        /// Used when PageSize is left unchanged; one paged query returns at most this many entities
        /// per call.
        /// </summary>
        private const int DefaultPageSize = 1000;

        /// <summary>
        /// PageSize for paged operations
        /// </summary>
        public int PageSize { get; set; } = DefaultPageSize;

        /// <summary>
        /// Instantiates a new instance of the <see cref="AzureStorageTableHelper"/> class
        /// </summary>
        /// <param name="tableName">The name of the table associated with this instance</param>
        /// <param name="accountInfo">Account info structure used to connect to Azure Storage Tables</param>
        public AzureStorageTableHelper(string tableName, AccountInfo accountInfo)
        {
            // The table is created eagerly so later writes do not fail on a missing table; a
            // failure here is swallowed and only shows up on first use.
            var tableService = accountInfo.GetTableServiceClient();
            TableClient = tableService.GetTableClient(tableName);
            CreateTableIfNotExists();
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="AzureStorageTableHelper"/> class from a URI such as https://store.table.core.windows.net/{table}{signature}
        /// </summary>
        /// <param name="uri">URI for the storage table</param>
        public AzureStorageTableHelper(Uri uri)
        {
            // No table creation here; the URI is expected to point at an existing table.
            TableClient = AccountInfo.GetTableClient(uri);
        }

        /// <summary>
        /// Returns the <see cref="TableClient"/>
        /// </summary>
        public TableClient TableClient { get; }

        /// <summary>
        /// Returns the table name
        /// </summary>
        public string TableName => this.TableClient.Name;

        /// <summary>
        /// Begins a new transaction, optionally allowing for parallelization
        /// </summary>
        /// <param name="degreeOfParallelism">Max parallel requests; default is 10</param>
        /// <returns>A <see cref="AzureStorageTableTransaction"/></returns>
        public AzureStorageTableTransaction BeginTransaction(int degreeOfParallelism = 10)
        {
            // Each call returns a fresh transaction; operations queued on one are not visible to
            // another.
            return new AzureStorageTableTransaction(this.TableClient, degreeOfParallelism);
        }

        /// <summary>
        /// Creates the table in storage if it doesn't already exist
        /// </summary>
        /// <returns><c>true</c> when the table could be created or already exists</returns>
        public bool CreateTableIfNotExists()
        {
            // Any failure, including permission or network errors, turns into false rather than an
            // exception.
            try
            {
                TableClient.CreateIfNotExists();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns all entities from a partition
        /// </summary>
        /// <param name="partition">The partition key</param>
        /// <returns>A <see cref="AzureTableQuery"/></returns>
        public AzureTableQuery<TData> GetPartition(string partition)
        {
            return Select().Where(TableFilter.Partition(partition));
        }

        /// <summary>
        /// Returns the entities with the given row key
        /// </summary>
        /// <param name="rowKey">The row key</param>
        /// <returns>A <see cref="AzureTableQuery"/></returns>
        public AzureTableQuery<TData> GetRow(string rowKey)
        {
            return Select().Where(TableFilter.RowKey(rowKey));
        }

        /// <summary>
        /// Get the query in a strongly typed way. Is pretty simple in Azure Tables, but more interesting in Cosmos DB (not IQueryable)
        /// </summary>
        public IDataTableQuery<TData> Get()
        {
            return Select();
        }

        /// <summary>
        /// Not supported by Azure Storage tables
        /// </summary>
        IQueryable<TData> ITableHelper<TData>.Get()
        {
            // Explicit implementation keeps the public Get returning the query type while this
            // interface member always throws.
            throw new NotImplementedException(
                "Azure Storage does not support IQueryable. Use ITableHelper<T>.Select instead.");
        }

        /// <summary>
        /// Not supported by Azure Storage tables
        /// </summary>
        IEnumerable<TData> ITableHelper<TData>.ExecuteQuery(IQueryable<TData> query)
        {
            throw new NotImplementedException("Azure Storage does not support IQueryable");
        }

        IDataTableQuery<TData> IDataTable<TData>.Select()
        {
            return Select();
        }

        /// <summary>
        /// The whole result is returned lazily; pages are fetched from the service as the caller
        /// enumerates.
        /// </summary>
        public IEnumerable<TData> ExecuteQuery(IDataTableQuery<TData> query)
        {
            // Only queries built by this helper carry a filter string the table client
            // understands.
            if (!(query is AzureTableQuery<TData> azureQuery))
            {
                throw new ArgumentException("Query isn't of type AzureTableQuery", nameof(query));
            }

            // A null filter queries the whole table.
            var queryPages = TableClient.Query<TData>(azureQuery.Filter); 

            return queryPages;
        }

        public async Task<IEnumerable<TData>> ExecuteQueryAsync(IDataTableQuery<TData> query)
        {
            if (!(query is AzureTableQuery<TData> azureQuery))
            {
                throw new ArgumentException("Query isn't of type AzureTableQuery", nameof(query));
            }

            // Every page is read into memory before returning, so large tables produce one large
            // list.
            var queryPages = TableClient.QueryAsync<TData>(azureQuery.Filter);          

            var entities = new List<TData>();

            await foreach (var results in queryPages.AsPages() )
            {
                entities.AddRange(results.Values);
            }

            return entities;
        }

        /// <summary>
        /// Returns only the first page from the continuation point; pass the returned token back to
        /// read the next page. A null token starts at the beginning.
        /// </summary>
        public TableQueryResult<TData> ExecutePagedQuery(IDataTableQuery<TData> query,
            string continuationToken = null)
        {
            if (!(query is AzureTableQuery<TData> azureQuery))
            {
                throw new ArgumentException("Query isn't of type AzureTableQuery", nameof(query));
            }
            
            var queryResult = TableClient.Query<TData>(azureQuery.Filter, PageSize)
                .AsPages(continuationToken)
                .Select(page => new TableQueryResult<TData>()
                {
                    Results = page.Values.ToList(),
                    ContinuationToken = page.ContinuationToken
                }).FirstOrDefault();

            return queryResult;
        }

        public async Task<TableQueryResult<TData>> ExecutePagedQueryAsync(IDataTableQuery<TData> query,
            string continuationToken = null)
        {
            if (!(query is AzureTableQuery<TData> azureQuery))
            {
                throw new ArgumentException("Query isn't of type AzureTableQuery", nameof(query));
            }

            var queryPages = TableClient.QueryAsync<TData>(azureQuery.Filter, PageSize);

            // The loop body returns on the first page, so at most one page is read per call.
            await foreach (var page in queryPages.AsPages(continuationToken))
            {
                return new TableQueryResult<TData>()
                {
                    Results = page.Values.ToList(),
                    ContinuationToken = page.ContinuationToken
                };
            }

            // Reached only when no page came back.
            return null;
        }

        public void Add(TData datum)
        {
            TableClient.AddEntity(datum);
        }

        /// <summary>
        /// Entities are grouped into batches by partition key, so one call can send several
        /// transactions.
        /// </summary>
        public void Add(IEnumerable<TData> data)
        {
            // With the default parallelism of 10; Commit itself uses Parallel.ForEach and does not
            // read that value.
            using var tx = this.BeginTransaction();

            foreach (var item in data)
                tx.Add(item);

            tx.Commit();
        }

        public async Task AddAsync(TData datum)
        {
            await TableClient.AddEntityAsync(datum);
        }

        public async Task AddAsync(IEnumerable<TData> data, int degreeOfParallelism = 10)
        {
            using var tx = this.BeginTransaction(degreeOfParallelism);

            foreach (var item in data)
                tx.Add(item);

            await tx.CommitAsync();
        }

        public void AddOrUpdate(TData data)
        {
            // Replace mode overwrites the whole stored entity, dropping properties absent from
            // this object.
            TableClient.UpsertEntity(data, TableUpdateMode.Replace);

        }

        public void AddOrUpdate(IEnumerable<TData> data)
        {
            using var tx = this.BeginTransaction();

            foreach (var item in data)
                tx.AddOrUpdate(item);

            tx.Commit();
        }

        public async Task AddOrUpdateAsync(TData data)
        {
            await TableClient.UpsertEntityAsync(data, TableUpdateMode.Replace);

        }

        public async Task AddOrUpdateAsync(IEnumerable<TData> data, int degreeOfParallelism = 10)
        {
            using var tx = this.BeginTransaction(degreeOfParallelism);

            foreach (var item in data)
                tx.AddOrUpdate(item);

            await tx.CommitAsync();
        }

        public void Update(TData datum)
        {
            // ETag.All skips the concurrency check, so a concurrent change is overwritten; the
            // entity must already exist.
            TableClient.UpdateEntity(datum, global::Azure.ETag.All, TableUpdateMode.Replace);
        }

        public void Update(IEnumerable<TData> data)
        {
            using var tx = this.BeginTransaction();

            foreach (var item in data)
                tx.Update(item);

            tx.Commit();
        }

        public async Task UpdateAsync(TData datum)
        {
           await TableClient.UpdateEntityAsync(datum, global::Azure.ETag.All, TableUpdateMode.Replace);
        }

        public void Delete(TData datum)
        {
            // Deletes by key only, ignoring the entity's ETag.
            TableClient.DeleteEntity(datum.PartitionKey, datum.RowKey);
        }

        public async Task DeleteAsync(TData datum)
        {
            await TableClient.DeleteEntityAsync(datum.PartitionKey, datum.RowKey);
        }

        public void Delete(IEnumerable<TData> data)
        {
            using var tx = this.BeginTransaction(); 
            foreach (var item in data)
                tx.Delete(item);

            tx.Commit();
        }

        /// <summary>
        /// Reads every entity and then deletes them in per-partition batches; entities added in
        /// between are not removed.
        /// </summary>
        public void Clear()
        {
            var data = this.ExecuteQuery(Select());
            this.Delete(data);
        }

        public async Task ClearAsync()
        {
            var data = await this.ExecuteQueryAsync(this.Select());
            // The delete step runs synchronously even in the async method.
            this.Delete(data);
        }

        /// <summary>
        /// Starts an unfiltered query; GetPartition and GetRow narrow it.
        /// </summary>
        public AzureTableQuery<TData> Select()
        {
            return new AzureTableQuery<TData>();
        }
    }
}
