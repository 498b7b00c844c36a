namespace MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings
{
    /// <summary>
    /// Where one Sesam Insight environment (development, staging, production) is reached and signed
    /// in to.
    /// </summary>
    public interface ISesamInsightEnvironmentSettings
    {
        string EnvironmentName { get; }

        /// <summary>
        /// The web site; the web API is under "/api".
        /// </summary>
        string SesamInsightMainUri { get; }

        string SesamInsightApiId { get; }

        string SesamInsightAuthenticationClientId { get; }

        string SesamInsightAuthenticationReplyUrl { get; }
    }
}
