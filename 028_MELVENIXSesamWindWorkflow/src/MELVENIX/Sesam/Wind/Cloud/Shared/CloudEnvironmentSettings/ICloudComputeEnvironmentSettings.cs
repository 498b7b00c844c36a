namespace MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings
{
    /// <summary>
    /// Where one compute environment (development, test, production) is reached and signed in to.
    /// </summary>
    public interface ICloudComputeEnvironmentSettings
    {
        string EnvironmentName { get; }

        string ServiceBaseUrl { get; }

        string AuthenticationAuthority { get; }

        string AuthenticationClientId { get; }

        string ApiScope { get; }

        /// <summary>
        /// The platform service whose workers run the wind analyses.
        /// </summary>
        string ServiceName { get; }
    }
}
