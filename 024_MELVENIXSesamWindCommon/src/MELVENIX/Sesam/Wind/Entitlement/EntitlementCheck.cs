using System;
using System.Reflection;
using System.Threading.Tasks;
using MELVENIX.One.Licensing.Thales;
using MELVENIX.One.Licensing.Thales.Component;
using MELVENIX.Sesam.Wind.Logger;

namespace MELVENIX.Sesam.Wind.Entitlement
{
    /// <summary>
    /// The program's licence check: it asks the Thales licence client for the Sesam Wind Manager
    /// feature. A refused licence gives false with the client's reason and 0 days left.
    /// </summary>
    public static class EntitlementCheck
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public const string WindManagerFeature = "SesamWindManager";

        /// <summary>
        /// A licence with at least this many years left is shown as perpetual.
        /// </summary>
        public const int NumberOfYearsFromWhereTheLicenceIsExpectedToBePerpetual = 10;

        /// <summary>
        /// The web page about licences. None is known here, so users are pointed to the support
        /// e-mail address instead.
        /// </summary>
        public static string LicenceSupportPageUrl { get; } = string.Empty;

        private static readonly ThalesLicenseComponent LicenseComponent = new ThalesLicenseComponent();

        /// <summary>
        /// Checks the licence out and keeps it until ReleaseAllThalesLicenses.
        /// </summary>
        public static (bool hasValidLicense, string message, long daysLeft) CheckWindManagerLicense()
        {
            return Check(releaseAfterCheck: false);
        }

        /// <summary>
        /// Checks the licence on a pool thread. With releaseAfterCheck the licence is given back at
        /// once; otherwise it is kept until ReleaseAllThalesLicenses.
        /// </summary>
        public static Task<(bool hasValidLicense, string message, long daysLeft)> CheckWindManagerLicenseAsync(bool releaseAfterCheck)
        {
            return Task.Run(() => Check(releaseAfterCheck));
        }

        /// <summary>
        /// Gives back every licence this process holds. The message is meant for the log.
        /// </summary>
        public static (bool released, string message) ReleaseAllThalesLicenses()
        {
            try
            {
                var count = LicenseComponent.ReleaseAll();
                return (true, $"Released {count} Thales licence(s).");
            }
            catch (Exception e)
            {
                return (false, $"Could not release the Thales licences: {e.Message}");
            }
        }

        private static (bool hasValidLicense, string message, long daysLeft) Check(bool releaseAfterCheck)
        {
            try
            {
                var daysLeft = LicenseComponent.CheckOut(WindManagerFeature);
                if (releaseAfterCheck)
                {
                    LicenseComponent.Release(WindManagerFeature);
                }

                return (true, $"Licence for {WindManagerFeature} is valid.", daysLeft);
            }
            catch (LicensingException e)
            {
                var message = $"No licence for {WindManagerFeature}: {e.Message} (code {e.ErrorCode})";
                Log.Error(message);
                return (false, message, 0);
            }
        }
    }
}
