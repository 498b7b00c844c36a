/*
 * Stores Result flow model items in the "workitemresults" table by passing that fixed name to the
 * generic flow model service, along with an optional serialization binder.
 */
using OBBEBEX.One.Compute.Core.FlowModel;
using Newtonsoft.Json.Serialization;
using System.Composition;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    public class AzureStorageResultService : AzureStorageFlowModelService<Result>
    {
        public AzureStorageResultService(string storageConnectionString, ISerializationBinder serializationBinder = null) 
            : base(storageConnectionString, "workitemresults", serializationBinder)
        {
        }
    }
}
