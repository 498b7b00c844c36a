/*
 * Declares a generic store for flow model items keyed by job and item id. It offers sync and async
 * single reads, listing filtered by parent and batch, bulk saves and deletion per job.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// Stores flow model items (work items or results) by job and id.
    /// </summary>
    public interface IFlowModelStorageService<T> where T : class, IFlowModelItem
    {
        T GetItem(string jobId, string workItemId);

        Task<T> GetItemAsync(string jobId, string workItemId);

        IEnumerable<T> GetItems(string jobId, string parentId = null, int batchNumber = 0);

        /// <summary>
        /// Takes the same filters as GetItems but yields property records instead of whole items.
        /// </summary>
        IEnumerable<FlowModelItemProperties> GetItemProperties(string jobId, string parentId = null, int batchNumber = 0);

        Task SaveItemAsync(T workItem);

        Task SaveItemsAsync(IEnumerable<T> workItems);

        Task DeleteItemsAsync(string jobId);
    }
}
