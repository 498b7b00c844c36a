// Stand-in for the Sesam Insight sign-in (MELVENIX.Sesam.Insight.Integrator.Authentication): signs
// in through the OneCompute sign-in the caller hands in, which answers as the user of this machine,
// and gets the access token from the in-process Sesam Insight service.
using System;
using System.Threading.Tasks;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using SesamInsight.Explore.WebApi.Client;
using SesamInsight.Explore.WebApi.Client.Client;

namespace MELVENIX.Sesam.Insight.Integrator.Authentication
{
    /// <summary>
    /// Signs the user in to the web API of one Sesam Insight environment; the web API is under
    /// "/api" of the environment's main address.
    /// </summary>
    public class SesamInsightAuthenticator
    {
        private readonly ISesamInsightEnvironmentSettings environmentSettings;
        private readonly Func<OneComputePlatformClientAuthenticatorNativeAutoRefresh> ensureAuthenticator;
        private readonly Action logOutFromAuthenticator;

        public SesamInsightAuthenticator(ISesamInsightEnvironmentSettings environmentSettings,
            Func<OneComputePlatformClientAuthenticatorNativeAutoRefresh> ensureAuthenticator, Action logOutFromAuthenticator)
        {
            this.environmentSettings = environmentSettings;
            this.ensureAuthenticator = ensureAuthenticator;
            this.logOutFromAuthenticator = logOutFromAuthenticator;
        }

        public event EventHandler<AuthenticationStateChangedEventArgs> AuthenticationStateChanged;

        public bool IsLoggedIn => WebApiConfiguration != null;

        /// <summary>
        /// Null until signed in, and again after signing out.
        /// </summary>
        public Configuration WebApiConfiguration { get; private set; }

        public async Task<(bool Success, string StatusMessage)> LoginAsync()
        {
            OneComputePlatformClientAuthenticatorNativeAutoRefresh authenticator = ensureAuthenticator();
            if (authenticator == null)
            {
                return (false, $"Login to {environmentSettings} failed.");
            }

            string userName = await authenticator.AuthenticateAsync();
            string basePath = environmentSettings.SesamInsightMainUri.TrimEnd('/') + "/api";
            WebApiConfiguration = new Configuration
            {
                BasePath = basePath,
                AccessToken = SesamInsightService.At(basePath).SignIn(userName)
            };
            AuthenticationStateChanged?.Invoke(this, new AuthenticationStateChangedEventArgs(userName));
            return (true, $"Logged in to {environmentSettings} as {userName}.");
        }

        public (bool Success, string StatusMessage) Logout()
        {
            if (WebApiConfiguration == null)
            {
                return (false, "Not logged in.");
            }

            SesamInsightService.At(WebApiConfiguration.BasePath).SignOut(WebApiConfiguration.AccessToken);
            WebApiConfiguration = null;
            ensureAuthenticator()?.LogOut();
            logOutFromAuthenticator();
            AuthenticationStateChanged?.Invoke(this, new AuthenticationStateChangedEventArgs(null));
            return (true, "Logged out.");
        }
    }
}
