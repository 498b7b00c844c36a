// Stand-in for MELVENIX.One.Licensing (the MELVENIX wrapper of the Thales licensing client).
// It asks the Thales client stand-in, which refuses every licence, so CheckOut always throws.
using System;
using Thales.Component.Client;

namespace MELVENIX.One.Licensing.Thales.Component
{
    /// <summary>
    /// Checks licence features out of the Thales client and releases them again.
    /// </summary>
    public class ThalesLicenseComponent
    {
        private readonly ComponentClient client;

        public ThalesLicenseComponent()
            : this(new ComponentClient())
        {
        }

        public ThalesLicenseComponent(ComponentClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        /// <summary>
        /// Checks the feature out and returns the whole days left until the licence expires.
        /// Throws LicensingException when the licence client refuses.
        /// </summary>
        public long CheckOut(string featureName)
        {
            var status = client.Login(featureName, out var expiry);
            if (status != LoginStatus.Granted)
            {
                throw new LicensingException($"Licence '{featureName}' refused: {ComponentClient.DescribeStatus(status)}", (int)status);
            }

            return Math.Max(0L, (long)(expiry.Date - DateTime.Today).TotalDays);
        }

        /// <summary>
        /// Releases one checked-out feature.
        /// </summary>
        public bool Release(string featureName)
        {
            return client.Logout(featureName);
        }

        /// <summary>
        /// Releases every checked-out feature and returns how many were released.
        /// </summary>
        public int ReleaseAll()
        {
            return client.LogoutAll();
        }
    }
}
