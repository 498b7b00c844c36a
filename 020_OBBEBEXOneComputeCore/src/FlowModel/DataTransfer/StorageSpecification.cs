/*
 * Abstract data-contract base for storage locations. Each subclass must implement
 * GetNormalizedDirectory.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public abstract class StorageSpecification
  {
    protected StorageSpecification()
    {
    }

    public abstract string GetNormalizedDirectory();
  }
}
