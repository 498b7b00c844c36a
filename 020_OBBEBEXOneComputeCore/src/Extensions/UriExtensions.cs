/*
 * Appends a path to a URI by joining strings. A null or empty path returns the URI unchanged.
 */
using System;

namespace OBBEBEX.One.Compute.Core.Extensions
{
  public static class UriExtensions
  {
    public static Uri Append(this Uri uri, string relativePath) =>
      string.IsNullOrEmpty(relativePath) ? uri : relativePath[0] == '/' ? new Uri(uri + relativePath) : new Uri(uri + "/" + relativePath);
  }
}
