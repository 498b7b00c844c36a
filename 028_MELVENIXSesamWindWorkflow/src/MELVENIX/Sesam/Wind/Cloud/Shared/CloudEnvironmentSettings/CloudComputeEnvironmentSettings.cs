/*
 * Resolves each setting of a compute environment once, in the constructor, from an environment
 * variable or a local default, so an existing instance does not see later changes to the
 * variables.
 */
using System;

namespace MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings
{
    /// <summary>
    /// The settings of a compute environment, read from the environment variables named
    /// "&lt;EnvironmentName&gt;_&lt;Setting&gt;" (e.g. "OneComputeProductionEnvironment_ServiceBaseUrl");
    /// a setting without a variable points at this machine.
    /// </summary>
    public class CloudComputeEnvironmentSettings : ICloudComputeEnvironmentSettings
    {
        public CloudComputeEnvironmentSettings(string environmentName)
        {
            // Set first, because Read builds every variable name from it.
            EnvironmentName = environmentName;
            ServiceBaseUrl = Read(nameof(ServiceBaseUrl), "http://127.0.0.1:5100/" + environmentName);
            AuthenticationAuthority = Read(nameof(AuthenticationAuthority), "http://127.0.0.1:5101/" + environmentName);
            AuthenticationClientId = Read(nameof(AuthenticationClientId), "SesamWindManager");
            ApiScope = Read(nameof(ApiScope), "OneCompute");
            ServiceName = Read(nameof(ServiceName), "SesamWind");
        }

        public string EnvironmentName { get; }

        public string ServiceBaseUrl { get; }

        public string AuthenticationAuthority { get; }

        public string AuthenticationClientId { get; }

        public string ApiScope { get; }

        public string ServiceName { get; }

        private string Read(string setting, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable(EnvironmentName + "_" + setting);
            // A variable that is set but empty also falls back to the default.
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public override string ToString()
        {
            // The environment name is the text form of these settings.
            return EnvironmentName;
        }
    }
}
