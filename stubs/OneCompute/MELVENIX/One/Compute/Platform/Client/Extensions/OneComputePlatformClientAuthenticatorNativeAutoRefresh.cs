// Stand-in for the OneCompute sign-in (MELVENIX.One.Compute.Platform.Client.Extensions): no identity
// server is asked; signing in answers as the user signed in to this machine.
using System;
using System.Threading.Tasks;

namespace MELVENIX.One.Compute.Platform.Client.Extensions
{
    /// <summary>
    /// Signs the user in to a service: the authority, the service's API id and the client id name
    /// what the sign-in is for. The user is the one signed in to this machine.
    /// </summary>
    public class OneComputePlatformClientAuthenticatorNativeAutoRefresh
    {
        public OneComputePlatformClientAuthenticatorNativeAutoRefresh(string authority, string apiId, string clientId)
        {
            Authority = authority;
            ApiId = apiId;
            ClientId = clientId;
        }

        public string Authority { get; }

        public string ApiId { get; }

        public string ClientId { get; }

        public string ClientAuthenticationRedirectUri { get; set; }

        /// <summary>
        /// Null until signed in, and again after signing out.
        /// </summary>
        public string UserName { get; private set; }

        public bool IsAuthenticated => UserName != null;

        /// <summary>
        /// Signs in and returns the user name.
        /// </summary>
        public Task<string> AuthenticateAsync()
        {
            UserName = Environment.UserName + "@" + Environment.MachineName;
            return Task.FromResult(UserName);
        }

        public void LogOut()
        {
            UserName = null;
        }
    }
}
