/*
 * Resolves the Sesam Insight settings once, at construction, each from its environment variable or
 * a local default; the object does not change afterwards, whatever later happens to the variables.
 */
using System;

namespace MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings
{
    /// <summary>
    /// The settings of a Sesam Insight environment, read from the environment variables named
    /// "&lt;EnvironmentName&gt;_&lt;Setting&gt;" (e.g. "SesamInsightProductionEnvironment_SesamInsightMainUri");
    /// a setting without a variable points at this machine.
    /// </summary>
    public class SesamInsightEnvironmentSettings : ISesamInsightEnvironmentSettings
    {
        public SesamInsightEnvironmentSettings(string environmentName)
        {
            // Must come before the Read calls, which prefix every variable name with it.
            EnvironmentName = environmentName;
            SesamInsightMainUri = Read(nameof(SesamInsightMainUri), "http://127.0.0.1:5200/" + environmentName);
            SesamInsightApiId = Read(nameof(SesamInsightApiId), "SesamInsight");
            SesamInsightAuthenticationClientId = Read(nameof(SesamInsightAuthenticationClientId), "SesamWindManager");
            // Unlike the main URI, the default reply URL does not end in the environment name, so
            // all environments share it.
            SesamInsightAuthenticationReplyUrl = Read(nameof(SesamInsightAuthenticationReplyUrl), "http://127.0.0.1:5201/");
        }

        public string EnvironmentName { get; }

        public string SesamInsightMainUri { get; }

        public string SesamInsightApiId { get; }

        public string SesamInsightAuthenticationClientId { get; }

        public string SesamInsightAuthenticationReplyUrl { get; }

        private string Read(string setting, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable(EnvironmentName + "_" + setting);
            // Unset and empty variables both give the default.
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public override string ToString()
        {
            // Shows as the environment name.
            return EnvironmentName;
        }
    }
}
