using System;

namespace OBBEBEX.One.Compute.Core.ResourceLocation
{
    /// <summary>
    /// Resolves workspace resource URIs against registered repositories.
    /// </summary>
    public interface IResourceLocator
    {
        Uri LocateResource(Uri workspaceResourceUri);

        void RegisterRepository(string repositoryId, string repositoryUri);
    }
}
