// Stand-in for the Thales licensing component client (Thales.Component.Client).
namespace Thales.Component.Client
{
    /// <summary>
    /// The outcome of a licence login.
    /// </summary>
    public enum LoginStatus
    {
        Granted = 0,
        FeatureNotFound = 31,
        NoLicenceServer = 33
    }
}
