/*
 * Declares the operations for storing, reading and removing TData records in a table: single and
 * batch add, update and delete, async forms for single records, LINQ querying and clearing
 * everything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.Table
{
    public interface ITableHelper<TData>
    {
        void Add(TData datum);
        Task AddAsync(TData datum);
        void Add(IEnumerable<TData> data);
        void Update(TData datum);
        void Update(IEnumerable<TData> data);
        IQueryable<TData> Get();
        /// <summary>
        /// Runs a query, such as one composed from Get, and returns its matching records.
        /// </summary>
        IEnumerable<TData> ExecuteQuery(IQueryable<TData> query);
        void Delete(TData datum);
        Task DeleteAsync(TData datum);
        void Delete(IEnumerable<TData> data);
        void Clear();
    }
}
