/*
 * Holds one OData filter string for AzureStorageTableHelper to run; a null filter makes the helper
 * query every entity in the table.
 */
using Azure.Data.Tables;
using OBBEBEX.One.Compute.StorageLibrary.Table;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    public class AzureTableQuery<TData> : IDataTableQuery<TData> where TData : ITableEntity, new()
    {
        public AzureTableQuery(string filter = null)
        {
            this.Filter = filter;
        }

        public string Filter { get; }

        public static AzureTableQuery<TData> Select()
        {
            return new AzureTableQuery<TData>();
        }

        /// <summary>
        /// Returns a new query with just the given filter and does not merge the current Filter, so
        /// combine conditions with TableFilter.And beforehand.
        /// </summary>
        public AzureTableQuery<TData> Where(string filter)
        {
            return new AzureTableQuery<TData>(filter);
        }
        IDataTableQuery<TData> IDataTableQuery<TData>.Where(string filter)
        {
                return this.Where(filter);
        }
    }
}
