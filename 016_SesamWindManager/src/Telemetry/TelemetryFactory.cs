/*
 * Lazily creates and caches one Application Insights TelemetryClient shared by the application.
 * GetTelemetryClient returns the cached client or makes an attempt, which is skipped when offline
 * or after five counted attempts; it reads a connection-string address from the TelemetrySettings
 * configuration section, downloads the connection string over HTTP, and configures the client with
 * a random session id, hashed user and machine names and the program version. Failures are logged
 * and surface as null.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.Web;
using MELVENIX.Sesam.Wind.Logger;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using SesamWindManager.Properties;
using AppVersionProvider = SesamWindManager.Providers.AppVersionProvider;

namespace SesamWindManager.Telemetry;

public static class TelemetryFactory
{
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Incremented only after BuildTelemetryClient returns, so attempts stopped by the connection
    /// check or by an exception are not counted.
    /// </summary>
    private static int numberOfTriesToGetTelemetryClient;

    private const int MaxNumberOfTriesToGetTelemetryClient = 5;

    private const int DefaultConnectionTimeoutInSeconds = 8;
    private static TelemetryClient? client;
    /// <summary>
    /// "N/A" until a client has been built.
    /// </summary>
    public static string AppVersion => client?.Context.Component.Version ?? "N/A";
    
    public static async Task<TelemetryClient?> GetTelemetryClient()
    {
        try
        {
            // A built client is cached and returned on every later call without another attempt.
            return client ?? await TryGetTelemetryClient();
        }
        catch (Exception e)
        {
            Log.Error(e);
            return null;
        }
    }

    private static async Task<TelemetryClient?> TryGetTelemetryClient()
    {
        if (numberOfTriesToGetTelemetryClient >= MaxNumberOfTriesToGetTelemetryClient)
        {
            Log.Error("Will not try to get the telemetry client anymore.");
            return null;
        }

        if (!Cloud.HasInternetConnection())
        {
            Log.Error("No internet connection. Skipping TryGetTelemetryClient.");
            return null;
        }

        // Null when the section or setting is missing; TryGetConfiguration then fails creating the
        // Uri and yields a null configuration.
        string? telemetryConnectionStringAddress = RetrieveTelemetryConnectionStringAddress();

        var config = await TryGetConfiguration(telemetryConnectionStringAddress);
        BuildTelemetryClient(config);
        numberOfTriesToGetTelemetryClient++;
        return client;
    }

    private static string? RetrieveTelemetryConnectionStringAddress()
    {
        ClientSettingsSection? section = ConfigurationManager.GetSection("applicationSettings/TelemetrySettings") as ClientSettingsSection;
        string? telemetryConnectionStringAddress = section?.Settings.Get("TelemetryConnectionStringAddress")?.Value.ValueXml.InnerText;
        return telemetryConnectionStringAddress;
    }

    private static void BuildTelemetryClient(TelemetryConfiguration? config)
    {
        client = new TelemetryClient(config);
        // Each built client gets a new random session id.
        client.Context.Session.Id = Guid.NewGuid().ToString();
        // User and machine names are sent only after passing through GetStableHashCode and
        // ReplaceDigitsWithLetters.
        client.Context.User.AccountId = HashedAndObfuscatedUserName();
        client.Context.Component.Version = AppVersionProvider.ProgramVersionWithDorV;
        client.Context.Cloud.RoleInstance = HashedAndObfuscatedMachineName();

        Log.Debug("Telemetry client set up correctly.");
    }

    private static async Task<TelemetryConfiguration?> TryGetConfiguration(string? addressForConnectionString)
    {
        try
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            var uri = new Uri(addressForConnectionString);
            using HttpClient httpClient = new HttpClient();
            // A timeout raises an exception that the catch below turns into null.
            httpClient.Timeout = TimeSpan.FromSeconds(DefaultConnectionTimeoutInSeconds);
            string response = await httpClient.GetStringAsync(uri);
            // Any response not starting with "InstrumentationKey" is treated as unusable and
            // yields null.
            return response.StartsWith("InstrumentationKey")
                       ? new TelemetryConfiguration { ConnectionString = response }
                       : null;
        }
        catch (Exception e)
        {
            Log.Error("Exception in: TryGetConfiguration => ", e);
            return null;
        }
    }

    private static string HashedAndObfuscatedUserName() => Environment.UserName.GetStableHashCode().ReplaceDigitsWithLetters();
    private static string HashedAndObfuscatedMachineName() => Utils.GetMachineName().GetStableHashCode().ReplaceDigitsWithLetters();
}
