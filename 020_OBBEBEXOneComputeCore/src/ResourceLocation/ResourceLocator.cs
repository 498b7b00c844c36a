/*
 * Resolves workspace resource URIs into concrete URIs. The home repository URI is fixed at
 * construction, and further repositories are registered under ids stored in lower case.
 * LocateResource parses the workspace URI and appends its relative path to the home URI when no
 * repository id is given, or to the registered repository's URI otherwise.
 */
using System;
using System.Collections.Generic;
using WorkspaceResource = OBBEBEX.One.Compute.Core.ResourceLocation.WorkspaceResource;

namespace OBBEBEX.One.Compute.Core.ResourceLocation
{
    /// <summary>
    /// Locator for workspace resources.
    /// </summary>
    public class ResourceLocator : IResourceLocator
    {
        private readonly Uri homeUri;
        private readonly Dictionary<string, Uri> repositories;
        
        public ResourceLocator(string homeRepository)
        {
            homeUri = new Uri(homeRepository);
            repositories = new Dictionary<string, Uri>();
        }
        
        public Uri LocateResource(Uri workspaceResourceUri)
        {
            if (!WorkspaceResource.TryParse(workspaceResourceUri, out string repoId, out string resource))
            {
                throw new ArgumentException($"{workspaceResourceUri} is not a valid workspace resource reference.");
            }

            if (string.IsNullOrEmpty(repoId))
            {
                // Append adds the path under the home URI without dropping any segment.
                return homeUri.Append(resource);
            }

            // The id is lower-cased the same way RegisterRepository does, so "Data" and "data"
            // name one repository.
            string repoKey = repoId.ToLower();

            if (!repositories.ContainsKey(repoKey))
            {
                throw new ArgumentException("Repository " + repoId + " not registered.");
            }

            return repositories[repoKey].Append(resource);
        }

        public void RegisterRepository(string repositoryId, string repositoryUri)
        {
            string repoKey = repositoryId.ToLower();
            // Registering an id a second time, in any letter case, throws instead of replacing the
            // earlier URI.
            if (repositories.ContainsKey(repoKey))
            {
                throw new ArgumentException("Repository " + repositoryId + " already registered");
            }

            repositories.Add(repoKey, new Uri(repositoryUri));
        }
    }
}
