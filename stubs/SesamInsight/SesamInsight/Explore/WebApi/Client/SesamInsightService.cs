// Stand-in for the Sesam Insight web service: in process, one service per API address. It issues
// tokens at sign-in and keeps each user's private containers, the files uploaded to them and the
// result tables ingested for them in a folder under the temp folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SesamInsight.Explore.WebApi.Client.Client;
using SesamInsight.Explore.WebApi.Client.Model;

namespace SesamInsight.Explore.WebApi.Client
{
    /// <summary>
    /// The Sesam Insight service behind one API address.
    /// </summary>
    public class SesamInsightService
    {
        public const string TablesFolderName = "Tables";

        private static readonly ConcurrentDictionary<string, SesamInsightService> services = new ConcurrentDictionary<string, SesamInsightService>(StringComparer.OrdinalIgnoreCase);

        private readonly ConcurrentDictionary<string, string> userNamesByToken = new ConcurrentDictionary<string, string>();

        private SesamInsightService(string basePath)
        {
            // Each address gets its own storage folder, so two environments never share uploads.
            StorageDirectory = Path.Combine(Path.GetTempPath(), "SesamInsightStandIn", ToFolderName(basePath));
        }

        /// <summary>
        /// The folder that holds the users' private containers, one sub folder per user.
        /// </summary>
        public string StorageDirectory { get; }

        /// <summary>
        /// The service at the address; the first call for an address starts it.
        /// </summary>
        public static SesamInsightService At(string basePath)
        {
            return services.GetOrAdd(basePath.TrimEnd('/'), path => new SesamInsightService(path));
        }

        /// <summary>
        /// Issues the access token for a signed-in user.
        /// </summary>
        public string SignIn(string userName)
        {
            string token = Guid.NewGuid().ToString("N");
            userNamesByToken[token] = userName;
            return token;
        }

        public void SignOut(string token)
        {
            userNamesByToken.TryRemove(token, out _);
        }

        public string GetUserName(string token)
        {
            if (token == null || !userNamesByToken.TryGetValue(token, out string userName))
            {
                throw new ApiException(401, "Unauthorized: sign in to Sesam Insight first.");
            }

            return userName;
        }

        public PrivateFileTokenEntity CreatePrivateContainer(string token, string containerName)
        {
            string userName = GetUserName(token);
            var containerId = Guid.NewGuid();
            string containerDirectory = GetPrivateContainerDirectory(userName, containerId);
            Directory.CreateDirectory(containerDirectory);
            File.WriteAllText(Path.Combine(containerDirectory, ".name"), containerName);
            return new PrivateFileTokenEntity { PrivateContainerId = containerId, FullName = $"{userName}/{containerName}" };
        }

        /// <summary>
        /// Copies a file into a folder of the container.
        /// </summary>
        public void UploadFile(string token, Guid containerId, string folderName, string filePath, string fileName)
        {
            string folder = Path.Combine(GetExistingContainerDirectory(token, containerId), folderName);
            Directory.CreateDirectory(folder);
            File.Copy(filePath, Path.Combine(folder, fileName), true);
        }

        /// <summary>
        /// Keeps the rows of a result table of the container, tab separated, the header first.
        /// </summary>
        public void IngestTable(string token, Guid containerId, string tableName, IEnumerable<string> rows)
        {
            string folder = Path.Combine(GetExistingContainerDirectory(token, containerId), TablesFolderName);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, tableName + ".tsv"), rows);
        }

        /// <summary>
        /// The folder of one of the signed-in user's containers: the uploaded files lie in its
        /// sub folders.
        /// </summary>
        public string GetExistingContainerDirectory(string token, Guid containerId)
        {
            string containerDirectory = GetPrivateContainerDirectory(GetUserName(token), containerId);
            if (!Directory.Exists(containerDirectory))
            {
                throw new ApiException(404, $"No private container {containerId}.");
            }

            return containerDirectory;
        }

        private string GetPrivateContainerDirectory(string userName, Guid containerId)
        {
            return Path.Combine(StorageDirectory, ToFolderName(userName), containerId.ToString());
        }

        private static string ToFolderName(string name)
        {
            return string.Concat(name.Select(c => char.IsLetterOrDigit(c) || c == '-' || c == '.' ? c : '_'));
        }
    }
}
