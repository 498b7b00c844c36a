using System;

using OBBEBEX.One.Compute.Core.Extensions;

namespace OBBEBEX.One.Compute.Core.DataTransfer
{
  public static class PathUtility
  {
    /// <summary>
    /// Relative input is returned with forward slashes and no leading slash; absolute input is made
    /// relative to basePath and returns false when it lies outside basePath.
    /// </summary>
    public static bool TryMakeRelativePath(string basePath, string path, out string relativePath)
    {
      relativePath = string.Empty;

      var uri = new Uri(path, UriKind.RelativeOrAbsolute);
      if (!uri.IsAbsoluteUri)
      {
        // the provided path is already a relative path
        relativePath = uri.ToString().Replace("\\", "/");
        if (relativePath.StartsWith("/"))
        {
          relativePath = relativePath.Length > 1
            ? relativePath.Substring(1)
            : string.Empty;
        }

        return true;
      }

      // Without a base path, the path and query of the absolute URI are returned.
      if (string.IsNullOrEmpty(basePath))
      {
        // just return the absolute path we know of
        relativePath = uri.PathAndQuery;
        return true;
      }

      var pathUri = new Uri(basePath);
      // A trailing slash on the base is needed so that IsBaseOf and MakeRelativeUri keep the last
      // folder of the base.
      if (!pathUri.ToString().EndsWith("/"))
      {
        pathUri = pathUri.Append("/");
      }

      if (pathUri.IsBaseOf(uri))
      {
        relativePath = pathUri.MakeRelativeUri(uri).ToString();

        return true;
      }

      return false;
    }

    public static bool IsAbsolutePath(string path)
    {
      if (String.IsNullOrEmpty(path))
        return false;

      try
      {
        var uri = new Uri(path, UriKind.RelativeOrAbsolute);
        return uri.IsAbsoluteUri;
      }
      catch (UriFormatException)
      {
        // Strings that Uri cannot parse fall back to the file system rule for rooted paths.
        return System.IO.Path.IsPathRooted(path);
      }
    }

    /// <summary>
    /// Normalizes file path
    /// </summary>
    /// <param name="path">Path to be normalized. It should be absolute path</param>
    /// <returns>File path normalized</returns>
    public static string NormalizePath(string path)
    {
      // Throws for relative, null or empty paths.
      if (!IsAbsolutePath(path))
      {
        throw new ArgumentException("The path " + path + " is not an absolute path.");
      }
      var uri = new System.Uri(path);
      return uri.LocalPath;
    }
  }
}
