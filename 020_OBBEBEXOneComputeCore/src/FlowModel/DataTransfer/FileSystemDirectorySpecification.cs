/*
 * Local directory whose normalized form uses the platform separator, with repeated separators
 * collapsed and any long-path prefix kept.
 */
using OBBEBEX.One.Compute.Core.Utilities;
using System.IO;

using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace OBBEBEX.One.Compute.Core.FlowModel.DataTransfer
{
  [DataContract]
  public class FileSystemDirectorySpecification : StorageSpecification
  {
    [DataMember]
    public string Directory { get; set; }

    public override string ToString()
    {
      return $"{this.GetType().Name} (Directory: {this.Directory})";
    }

    public override string GetNormalizedDirectory()
    {
      var directory = this.Directory;

      if (string.IsNullOrEmpty(directory))
      {
        return string.Empty;
      }

      // When FileHelper.IsLongPath is true, the first four characters are removed and the \\?\
      // prefix is put back at the end. Without this, collapsing slashes would shrink its doubled
      // leading separator.
      var isLongPath = FileHelper.IsLongPath(directory);
      var result = isLongPath
        ? directory.Substring("\\\\?\\".Length)
        : directory;

      result = result.Replace("\\", "/");

      result = Regex.Replace(result, "/{2,}", "/");

      // On Windows, C:\a//b becomes C:/a//b, then C:/a/b, then C:\a\b.
      result = result.Replace('/', Path.DirectorySeparatorChar);

      result = isLongPath
        ? $"\\\\?\\{result}"
        : result;

      return result;
    }
  }
}
