// Stand-in for the Sesam Insight web API client's users endpoint (SesamInsight.Explore.WebApi.Client):
// asks the in-process service at the configured address.
using System.Threading.Tasks;
using SesamInsight.Explore.WebApi.Client.Client;
using SesamInsight.Explore.WebApi.Client.Model;

namespace SesamInsight.Explore.WebApi.Client.Api
{
    public class UsersApi
    {
        private readonly Configuration configuration;

        public UsersApi(Configuration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// The user the access token was issued to.
        /// </summary>
        public Task<UserMeEntity> GetMeAsync()
        {
            // Every user of the stand-in may upload, so there is never a hint.
            string userName = SesamInsightService.At(configuration.BasePath).GetUserName(configuration.AccessToken);
            return Task.FromResult(new UserMeEntity { UserName = userName });
        }
    }
}
