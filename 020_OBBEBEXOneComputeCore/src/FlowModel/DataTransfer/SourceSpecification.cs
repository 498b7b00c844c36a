/*
 * Abstract data-contract base for transfer sources with no members of its own.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public abstract class SourceSpecification
  {
    protected SourceSpecification()
    {
    }
  }
}
