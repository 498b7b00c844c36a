using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Runtime.Serialization;


namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  /// <summary>
  /// Names a source, a destination and optional include and exclude lists; null lists mean "not
  /// set".
  /// </summary>
  [DataContract]
  public class FileTransferSpecification
  {
    [DataMember]
    public StorageSpecification SourceSpecification { get; set; }
    [DataMember]
    public StorageSpecification DestinationSpecification { get; set; }
    [DataMember]
    public string[] SelectedFiles { get; set; }
    [DataMember]
    public string[] ExcludedFiles { get; set; }

    /// <summary>
    /// Transfers files from the local file system to the Result Lake
    /// </summary>
    /// <param name="selectedFiles">Collection of file names to transfer, relative to the current work directory. If null, all files will be considered</param>
    /// <param name="excludedFiles">Collection of file names to exclude, relative to the current work directory.</param>
    /// <returns></returns>
    public static FileTransferSpecification TransferFilesToResultLake(IEnumerable<string> selectedFiles = null, IEnumerable<string> excludedFiles = null)
    {
      return new FileTransferSpecification() {
        SourceSpecification = new FileSystemDirectorySpecification(),
        DestinationSpecification = new ResultLakeStorageSpecification(),
        SelectedFiles = selectedFiles?.ToArray(),
        ExcludedFiles = excludedFiles?.ToArray()
      };
    }

    public override string ToString()
    {
      // "[not set]" tells a null list apart from an empty one, which prints as nothing.
      var selected = this.SelectedFiles != null ? string.Join(",", this.SelectedFiles) : "[not set]";
      var excluded = this.ExcludedFiles != null ? string.Join(",", this.ExcludedFiles) : "[not set]";

      var sb = new StringBuilder();

      sb.Append(this.GetType().Name);
      sb.Append(" (");

      sb.Append($"{nameof(this.SourceSpecification)}: {this.SourceSpecification}, ");
      sb.Append($"{nameof(this.DestinationSpecification)}: {this.DestinationSpecification}, ");

      sb.Append($"SelectedFiles: {selected}, ");
      sb.Append($"ExcludedFiles: {excluded})");
      
      return sb.ToString();
    }
  }
}
