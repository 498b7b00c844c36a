namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    /// <summary>
    /// A generic adapter to convert POCOs to DataTableEntity. Use the Unwrap method to retrieve the original POCO.
    /// </summary>
    public abstract class PocoToAzureStorageTableEntityAdapter<T> : DataTableEntity
    {
        /// <summary>
        /// Keys stay null until set, and the table rejects entities without them.
        /// </summary>
        protected PocoToAzureStorageTableEntityAdapter(T poco)
        {
            Poco = poco;
        }

        protected PocoToAzureStorageTableEntityAdapter(T poco, string partitionKey, string rowKey)
        {
            PartitionKey = partitionKey;
            RowKey = rowKey;
            Poco = poco;
        }

        /// <summary>
        /// Targeting parameter-less constructor
        /// </summary>
        protected PocoToAzureStorageTableEntityAdapter()
        {
            // T needs a public parameterless constructor, otherwise Activator throws at runtime.
            Poco = System.Activator.CreateInstance<T>();
        }

        protected T Poco { get; set; }

        public T Unwrap() => Poco;
    }
}
