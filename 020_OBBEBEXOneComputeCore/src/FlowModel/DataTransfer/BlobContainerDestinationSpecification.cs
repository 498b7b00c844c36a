/*
 * Destination given as a blob container URL and a directory inside it. ToString passes the URL
 * through SecurityHelper.CreateLogSafeBlobContainerUrl before putting it into the text.
 */
using OBBEBEX.One.Compute.Core.Utilities;

using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public class BlobContainerDestinationSpecification : DestinationSpecification
  {
    [DataMember]
    public string ContainerUrl { get; set; }
    [DataMember]
    public string Directory { get; set; }

    public override string ToString()
    {
      return $"{this.GetType().Name} (ContainerUrl: {SecurityHelper.CreateLogSafeBlobContainerUrl(this.ContainerUrl)}, Directory: {this.Directory})";
    }
  }
}
