using System;

namespace OBBEBEX.One.Compute.Core.ResourceLocation
{
    /// <summary>
    /// Helper for handling Workspace resource Uri:s.
    /// </summary>
    public static class WorkspaceResource
    {
        private const string Scheme = "wri";        // Workspace Resource Identifier

        /// <summary>
        /// Create a Workspace resource Uri.
        /// </summary>
        /// <param name="relativeResourcePath">Path to the resource, relative from the repository root.</param>
        /// <param name="repositoryId">Id of the repository that holds the resource.</param>
        /// <returns>A Uri referring to a Workspace resource.</returns>
        public static Uri CreateWorkspaceResourceUri(string relativeResourcePath, string repositoryId = "" /* Home */)
        {
            if (!Uri.IsWellFormedUriString(relativeResourcePath, UriKind.Relative))
            {
                throw new ArgumentException(relativeResourcePath + " is not a well formed relative path");
            }

            // Leading slashes are removed so that no empty path segment follows the host.
            string relativeResourcePathWithNoStartingSlash = relativeResourcePath.TrimStart('/');

            return new Uri(Scheme + "://" + repositoryId + "/" + relativeResourcePathWithNoStartingSlash);
        }
        
        /// <summary>
        /// Parses the Workspace resource Uri into a repository id and relative path.
        /// </summary>
        /// <param name="workspaceResourceUri">The Uri to parse.</param>
        /// <param name="repositoryId">The extracted repository id (empty string if the home repository).</param>
        /// <param name="relativePath">The resource path relative from the repository root.</param>
        /// <returns>True if the Uri could be parsed as a Workspace resource.</returns>
        public static bool TryParse(string workspaceResourceUri, out string repositoryId, out string relativePath)
        {
            // The outputs are empty strings on every false return.
            repositoryId = relativePath = string.Empty;
            if (!Uri.IsWellFormedUriString(workspaceResourceUri, UriKind.Absolute))
            {
                return false;
            }

            var uri = new Uri(workspaceResourceUri);
            if (uri.Scheme != Scheme)
            {
                return false;
            }

            // System.Uri lower-cases the host, so repository ids come back in lower case.
            repositoryId = uri.Host;
            // The query is kept as part of the relative path.
            relativePath = uri.PathAndQuery.TrimStart('/');
            return true;
        }

        /// <summary>
        /// Parses the Workspace resource Uri into a repository id and relative path.
        /// </summary>
        /// <param name="workspaceResourceUri">The Uri to parse.</param>
        /// <param name="repositoryId">The extracted repository id (empty string if the home repository).</param>
        /// <param name="relativePath">The resource path relative from the repository root.</param>
        /// <returns>True if the Uri could be parsed as a Workspace resource.</returns>
        public static bool TryParse(this Uri workspaceResourceUri, out string repositoryId, out string relativePath)
        {
            return TryParse(workspaceResourceUri.IsAbsoluteUri ? workspaceResourceUri.AbsoluteUri : workspaceResourceUri.OriginalString, out repositoryId, out relativePath);
        }

        /// <summary>
        /// Append a relative path onto a Uri. Notice that the result may be an invalid Uri if this
        /// is not a base Uri, but it is up to the caller to verify this.
        /// </summary>
        /// <param name="uri">The base Uri to append the relative path to.</param>
        /// <param name="relativePath">The relative path to append.</param>
        /// <returns>The new Uri.</returns>
        public static Uri Append(this Uri uri, string relativePath)
        {
            string appended = uri.ToString();
            if (appended.Last() != '/')
            {
                appended += "/";
            }

            // An empty relativePath throws here, because First reads index 0.
            appended += relativePath.First() == '/' ? relativePath.TrimStart('/') : relativePath;

            return new Uri(appended);
        }

        private static char First(this string s)
        {
            return s[0];
        }

        private static char Last(this string s)
        {
            return s[s.Length - 1];
        }
    }
}
