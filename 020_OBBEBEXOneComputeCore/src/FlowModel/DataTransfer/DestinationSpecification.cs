/*
 * Abstract data-contract base for transfer destinations with no members of its own.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public abstract class DestinationSpecification
  {
    protected DestinationSpecification()
    {
    }
  }
}
