// Stand-in for the Thales licensing component client (Thales.Component.Client).
// No Thales licence server can be reached on these machines, so this client refuses every login
// with LoginStatus.NoLicenceServer. It never grants a licence and never makes a key.
using System;

namespace Thales.Component.Client
{
    /// <summary>
    /// Logs features in and out at the licence server. Only features that were granted are held,
    /// and only those are released again; as nothing is ever granted here, nothing is held.
    /// </summary>
    public class ComponentClient
    {
        /// <summary>
        /// Asks the licence server for the feature. On success the feature is held until it is
        /// logged out, and expiry tells when the licence ends.
        /// </summary>
        public LoginStatus Login(string featureName, out DateTime expiry)
        {
            expiry = DateTime.MinValue;
            if (string.IsNullOrEmpty(featureName))
            {
                return LoginStatus.FeatureNotFound;
            }

            // There is no licence server to ask.
            return LoginStatus.NoLicenceServer;
        }

        /// <summary>
        /// Releases one held feature. Returns false when the feature was not held.
        /// </summary>
        public bool Logout(string featureName)
        {
            return false;
        }

        /// <summary>
        /// Releases every held feature and returns how many were released.
        /// </summary>
        public int LogoutAll()
        {
            return 0;
        }

        /// <summary>
        /// The text for a login status, as shown to the user.
        /// </summary>
        public static string DescribeStatus(LoginStatus status)
        {
            switch (status)
            {
                case LoginStatus.Granted:
                    return "Licence granted.";
                case LoginStatus.FeatureNotFound:
                    return "The licence feature was not found.";
                case LoginStatus.NoLicenceServer:
                    return "No licence server could be reached.";
                default:
                    return $"Licence refused (status {(int)status}).";
            }
        }
    }
}
