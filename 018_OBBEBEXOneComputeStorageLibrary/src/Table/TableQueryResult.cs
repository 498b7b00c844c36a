/*
 * Holds a list of results together with a continuation token string.
 */
using System.Collections.Generic;

namespace OBBEBEX.One.Compute.StorageLibrary.Table
{
    public class TableQueryResult<TData>
    {
        public List<TData> Results { get; set; }

        public string ContinuationToken { get; set; }
    }
}
