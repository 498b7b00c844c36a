using System.Collections.Generic;

namespace OBBEBEX.One.Compute.StorageLibrary.Table
{
    /// <summary>
    /// Composable filter: each Where returns a query that can be refined further.
    /// </summary>
    public interface IDataTableQuery<TData>
    {
        IDataTableQuery<TData> Where(string filterCondition);
    }

    public interface IDataTable<TData>
    {
        /// <summary>
        /// Adds a <typeparamref name="TData"/> item.
        /// </summary>
        /// <param name="datum">The item to add.</param>
        void Add(TData datum);

        void Update(TData datum);

        /// <summary>
        /// Updates a group of <typeparamref name="TData"/> entities.
        /// </summary>
        /// <param name="data">The items to update.</param>
        void Update(IEnumerable<TData> data);

        /// <summary>
        /// Start a query here, refine it with Where, then run it with ExecuteQuery.
        /// </summary>
        IDataTableQuery<TData> Select();

        IEnumerable<TData> ExecuteQuery(IDataTableQuery<TData> query);

        void Delete(TData datum);

        void Delete(IEnumerable<TData> data);

        void Clear();
    }
}
