/*
 * Storage location given as a blob container URL plus a directory within that container. Its
 * normalized directory uses forward slashes only.
 */
using OBBEBEX.One.Compute.Core.Utilities;

using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public class BlobDirectorySpecification : StorageSpecification
  {
    [DataMember]
    public string ContainerUrl { get; set; }
    [DataMember]
    public string Directory { get; set; }

    public override string ToString()
    {
      return $"{this.GetType().Name} (ContainerUrl: {SecurityHelper.CreateLogSafeBlobContainerUrl(this.ContainerUrl)}, Directory: {this.Directory})";
    }

    /// <summary>
    /// A null Directory gives an empty string. For example, a\\b//c becomes a//b//c and then a/b/c.
    /// Leading and trailing slashes are kept.
    /// </summary>
    public override string GetNormalizedDirectory()
    {

      // Normalizes directory to:
      // - use only forward slash " / " as the path separator
      // - have no repeated path separators
      return Regex.Replace(this.Directory?.Replace("\\", "/") ?? string.Empty, "/{2,}", "/");
    }
  }
}
