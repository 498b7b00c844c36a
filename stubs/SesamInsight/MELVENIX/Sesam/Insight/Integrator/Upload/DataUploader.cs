// Stand-in for the Sesam Insight integrator's uploader (MELVENIX.Sesam.Insight.Integrator.Upload):
// creates private containers and uploads files to them on the in-process Sesam Insight service.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SesamInsight.Explore.WebApi.Client;
using SesamInsight.Explore.WebApi.Client.Client;
using SesamInsight.Explore.WebApi.Client.Model;

namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    /// <summary>
    /// Uploads files to the private container created last.
    /// </summary>
    public class DataUploader
    {
        private Configuration configuration;
        private PrivateFileTokenEntity privateContainer;

        public void AuthenticateWith(Configuration configuration)
        {
            this.configuration = configuration;
        }

        public Task<PrivateFileTokenEntity> CreatePrivateContainerAsync(string containerName)
        {
            return Task.Run(() =>
            {
                privateContainer = GetService().CreatePrivateContainer(configuration.AccessToken, containerName);
                return privateContainer;
            });
        }

        public Task UploadFilesToPrivateContainer(List<FileToUpload> filesToUpload)
        {
            if (privateContainer == null)
            {
                throw new InvalidOperationException("Create a private container before uploading files.");
            }

            return Task.Run(() =>
            {
                foreach (FileToUpload file in filesToUpload)
                {
                    GetService().UploadFile(configuration.AccessToken, privateContainer.PrivateContainerId, file.WorkspaceType.ToString(), file.FilePath, file.FileName);
                }
            });
        }

        private SesamInsightService GetService()
        {
            if (configuration == null)
            {
                throw new ApiException(401, "Unauthorized: sign in to Sesam Insight first.");
            }

            return SesamInsightService.At(configuration.BasePath);
        }
    }
}
