// Stand-in for the Sesam Insight web API client's configuration (SesamInsight.Explore.WebApi.Client):
// the address of the in-process Sesam Insight service and the token it issued at sign-in.
namespace SesamInsight.Explore.WebApi.Client.Client
{
    /// <summary>
    /// Where the web API is and who calls it.
    /// </summary>
    public class Configuration
    {
        public string BasePath { get; set; }

        public string AccessToken { get; set; }
    }
}
