/*
 * Holds the ordered actions for one partition, which are submitted as a single transaction.
 */
using System.Collections.Generic;
using Azure.Data.Tables;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    internal class DataTableBatchOperation : List<TableTransactionAction>
    {
    }
}
