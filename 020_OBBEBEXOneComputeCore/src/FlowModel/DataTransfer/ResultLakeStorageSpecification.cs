/*
 * Result-lake destination that has no directory of its own and must be turned into a blob
 * directory.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public class ResultLakeStorageSpecification : StorageSpecification
  {
    /// <summary>
    /// For example, job "j1" and unit "u7" give the directory "j1/u7" in the given container.
    /// </summary>
    public static BlobDirectorySpecification ToBlobDirectorySpecification(string blobContainerUri, string jobId, string workUnitId) =>
      new BlobDirectorySpecification()
      {
        ContainerUrl = blobContainerUri,
        Directory = $"{jobId}/{workUnitId}"
      };

    /// <summary>
    /// Always throws.
    /// </summary>
    public override string GetNormalizedDirectory() => throw new System.NotSupportedException();
  }
}
