/*
 * Builds OData filter strings for table queries. Each comparison escapes its value through
 * TableClient.CreateQueryFilter, And nests two filters in parentheses, and the implicit string
 * conversion hands the text to AzureTableQuery.Where.
 */
using Azure.Data.Tables;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Table
{
    /// <summary>
    /// TableFilter helps build filters for table data. Values are converted to strings
    /// and escaped when the filter is created.
    ///
    /// Syntax:
    /// string filter = TableFilter.Equal("jobidentifier", job.Identifier).And(TableFilter.Equal("jobstate", "1"))
    /// 
    /// </summary>
    public class TableFilter
    {
        private readonly string filter;

        private TableFilter(string filter)
        {
            this.filter = filter;
        }
        public static implicit operator string(TableFilter filter)
        {
            return filter.filter;
        }

        public static TableFilter Equal(string column, object value) => new TableFilter(GetFilter(column, "eq", value));

        public static TableFilter NotEqual(string column, object value) => new TableFilter(GetFilter(column, "ne", value));

        public static TableFilter GreaterThan(string column, object value) => new TableFilter(GetFilter(column, "gt", value));

        public static TableFilter GreaterThanOrEqual(string column, object value) => new TableFilter(GetFilter(column, "ge", value));

        public static TableFilter LessThan(string column, object value) => new TableFilter(GetFilter(column, "lt", value));

        public static TableFilter LessThanOrEqual(string column, object value) => new TableFilter(GetFilter(column, "le", value));

        public static TableFilter Partition(string partition) => Equal("PartitionKey", partition);

        public static TableFilter RowKey(string rowKey) => Equal("RowKey", rowKey);

        /// <summary>
        /// For example, Partition("p").And(RowKey("r")) gives (PartitionKey eq 'p') and (RowKey eq
        /// 'r').
        /// </summary>
        public TableFilter And(TableFilter filter2) => new TableFilter($"({filter}) and ({(string)filter2})");

        private static TableFilter GetFilter(string column, string comparison, object value)
        {
            // The interpolated string is passed as a FormattableString, so value keeps its type.
            // Strings are quoted with inner quotes doubled, so "O'Neil" becomes 'O''Neil', while
            // numbers such as 5 stay bare.
            string filteredValue = TableClient.CreateQueryFilter($"{value}");
            return new TableFilter($"{column} {comparison} {filteredValue}");
        }
    }
}
