using Azure;
using Azure.Data.Tables;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    /// <summary>
    /// Deriving from <see cref="ITableEntity"/> (since the use of it is mandated by Azure Storage SDK) 
    /// and kill two birds with one stone.
    ///
    /// Intended use, is to derive implementations from this, such as 
    /// <see cref="PocoToAzureStorageTableEntityAdapter{T}"/>, which can then be unwrapped back into its original form.
    /// This is especially useful for POCOs
    /// </summary>
    public abstract class DataTableEntity : ITableEntity
    {
        /// <summary>
        /// Parameterless constructor needed by the table SDK to materialize entities on read.
        /// </summary>
        protected DataTableEntity()
        {
                
        }

        protected DataTableEntity(string partitionKey, string rowKey)
        {
            PartitionKey = partitionKey;
            RowKey = rowKey;
        }

        public string PartitionKey { get; set; }
        
        public string RowKey { get; set; }

        /// <summary>
        /// Set by the service; a value supplied on write is ignored by the table.
        /// </summary>
        public System.DateTimeOffset? Timestamp { get; set; }

        /// <summary>
        /// Filled on read; the helper's Update and Delete do not check it.
        /// </summary>
        public ETag ETag { get; set; }
    }
}
