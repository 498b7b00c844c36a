// Stand-in for the Sesam Insight web API model (SesamInsight.Explore.WebApi.Client): the answer to
// creating a private container.
using System;

namespace SesamInsight.Explore.WebApi.Client.Model
{
    /// <summary>
    /// A private container of the signed-in user and its full name in the user's storage.
    /// </summary>
    public class PrivateFileTokenEntity
    {
        public Guid PrivateContainerId { get; set; }

        public string FullName { get; set; }
    }
}
