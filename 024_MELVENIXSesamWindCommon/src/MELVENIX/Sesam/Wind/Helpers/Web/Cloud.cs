using System.Linq;
using System.Net.NetworkInformation;

namespace MELVENIX.Sesam.Wind.Helpers.Web
{
    /// <summary>
    /// Checks for a way to the internet without sending anything.
    /// </summary>
    public static class Cloud
    {
        /// <summary>
        /// True when a network interface other than loopback and tunnels is up and has a gateway.
        /// </summary>
        public static bool HasInternetConnection()
        {
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    return false;
                }

                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up &&
                                n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                                n.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    .Any(n => n.GetIPProperties().GatewayAddresses.Any(g => g.Address != null));
            }
            catch (NetworkInformationException)
            {
                return false;
            }
        }
    }
}
