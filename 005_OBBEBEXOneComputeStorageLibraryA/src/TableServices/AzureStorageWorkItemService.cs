/*
 * Specializes the flow-model storage service for WorkItem objects, passing the fixed name
 * "workitems" to the base constructor.
 */
using OBBEBEX.One.Compute.Core.FlowModel;
using System.Composition;
using Newtonsoft.Json.Serialization;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    public class AzureStorageWorkItemService : AzureStorageFlowModelService<WorkItem>
    {
        /// <summary>
        /// A null binder, the default, is forwarded unchanged to the base.
        /// </summary>
        public AzureStorageWorkItemService(string storageConnectionString, ISerializationBinder serializationBinder = null)
            : base(storageConnectionString, "workitems", serializationBinder)
        {
        }
    }
}
