/*
 * Sends usage telemetry about the main window's current project through the shared client from
 * TelemetryFactory. LogEvent respects the user's opt-in setting, except that "Feedback" events
 * pass even when opted out, and attaches a fixed set of properties and metrics read from the view
 * model, merged with caller extras that cannot override them. LogApplicationStart sends a
 * "Workspace Opened" event carrying only the version, and LogTelemetryInitialization records the
 * opt-in choice itself. Exceptions raised while sending are logged and swallowed.
 */
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;

namespace SesamWindManager.Telemetry;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;

using MELVENIX.Sesam.Wind.Logger;
using Microsoft.ApplicationInsights;
using SesamWindManager.Properties;
using SesamWindManager.ViewModel;
using SesamWindModel;

public class TelemetryProxy
{
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Read each time an event is built, so properties and metrics reflect the view model at send
    /// time.
    /// </summary>
    private MainWindowViewModel md;

    public TelemetryProxy(MainWindowViewModel mainWindowViewModel)
    {
        md = mainWindowViewModel;
    }

    /// <summary>
    /// Sent whatever the opt-in setting is, naming the current choice; nothing is sent if no client
    /// can be obtained.
    /// </summary>
    public async Task LogTelemetryInitialization()
    {
        try
        {
            TelemetryClient? client = await TelemetryFactory.GetTelemetryClient();
            string eventName = Settings.Default.OptedInOnTelemetry ? "Opt In" : "Opt Out";

            client?.TrackEvent(eventName);
            Log.Debug($"Emitted telemetry event: '{eventName}'");
        }
        catch (Exception e)
        {
            Log.Error(e);
        }
    }

    public async Task LogEvent(string eventName, Dictionary<string, string>? additionalProperties = null, Dictionary<string, double>? additionalMetrics = null)
    {
        // Opted-out users still send "Feedback" events; every other event name stops here.
        if (!Settings.Default.OptedInOnTelemetry && eventName != "Feedback")
        {
            Log.Debug($"Telemetry is disabled. '{eventName}' NOT emitted.");
            return;
        }

        // These run outside any try block, so an exception from the view model reaches the caller.
        var trackingProperties = GetTrackingProperties(md, additionalProperties);
        var trackingMetrics = GetTrackingMetrics(md, additionalMetrics);
        await LogEventInternal(eventName, trackingProperties, trackingMetrics);
    }

    /// <summary>
    /// Returns with a warning when no client is available; errors while tracking are logged, not
    /// thrown.
    /// </summary>
    private static async Task LogEventInternal(string eventName, IDictionary<string, string>? trackingProperties, IDictionary<string, double>? trackingMetrics)
    {
        try
        {
            TelemetryClient? client = await TelemetryFactory.GetTelemetryClient();
            if (client is null)
            {
                Log.Warn("No Telemetry client.");
                return;
            }

            client.TrackEvent(eventName, trackingProperties);
            // Metrics go out as separate TrackMetric calls, not as part of the event.
            TrackMetrics(client, trackingMetrics);
            Log.Debug($"Emitted telemetry event: '{eventName}'");
        }
        catch (Exception e)
        {
            Log.Error(e);
        }
    }

    private static void TrackMetrics(TelemetryClient client, IDictionary<string, double>? trackingMetrics)
    {
        if (trackingMetrics is null)
            return;

        foreach (var (key, value) in trackingMetrics)
        {
            client.TrackMetric(key, value);
        }
    }

    public async Task LogApplicationStart()
    {
        // Ensures a client exists first so AppVersion reads its version instead of "N/A".
        _ = await TelemetryFactory.GetTelemetryClient();
        var additionalProperties = new Dictionary<string, string>
        {
            { nameof(TelemetryFactory.AppVersion), TelemetryFactory.AppVersion }
        };

        // Empty, so no metrics are tracked for this event.
        var additionalMetrics = new Dictionary<string, double>();
        // Bypasses LogEvent so only AppVersion is attached; the opt-in check is repeated here.
        if (!Settings.Default.OptedInOnTelemetry)
        {
            Log.Debug("Telemetry is disabled. 'Workspace Opened' NOT emitted.");
            return;
        }

        await LogEventInternal("Workspace Opened", additionalProperties, additionalMetrics).ConfigureAwait(false);
    }

    public void LogAnalysisStart(string explicitEventName = "", Dictionary<string, string>? additionalProperties = null, Dictionary<string, double>? additionalMetrics = null)
    {
        // Empty or whitespace names fall back to a derived one, e.g. "Analysis Start Floating"
        // when the floating workflow is on.
        string eventName = string.IsNullOrWhiteSpace(explicitEventName) ? $"Analysis Start {(md.FloatingWorkflowOn ? "Floating" : "Fixed")}" : explicitEventName;
        // Not awaited: the method returns before the event is sent, and the caller does not see
        // its outcome.
        _ = LogEvent(eventName, additionalProperties, additionalMetrics).ConfigureAwait(false);
    }

    /// <summary>
    /// Caller extras are merged with TryAdd, so they can add keys but never replace these base
    /// values.
    /// </summary>
    internal static Dictionary<string, string> GetTrackingProperties(MainWindowViewModel mvm, IDictionary<string, string>? additionalProperties = null)
    {
        Dictionary<string, string> trackingProperties = new Dictionary<string, string>
        {
            { nameof(TelemetryFactory.AppVersion), TelemetryFactory.AppVersion },
            { "UserDomain", Environment.UserDomainName },
            { "LocalOrCloud", mvm.JobInCloud ? "Cloud" : "Local" },
            { "Mode", mvm.IsDosMode ? "DOS" : "GUI" },
            { nameof(mvm.Model.ProjectSettings.StructureType), mvm.Model.ProjectSettings.StructureType.ToString() },
            { nameof(mvm.Model.ProjectSettings.WorkflowType), mvm.Model.ProjectSettings.WorkflowType.ToString() },
            { "AnalysisMethod", GetAnalysisMethodText(mvm) },
            { nameof(mvm.Model.ProjectSettings.WorkspaceType), mvm.Model.ProjectSettings.WorkspaceType.ToString() },
            { "DynamicAnalysis", FormattedBool(mvm.Model.ProjectSettings.DoDynamicAnalysis) },
            { "DoDynamicAnalysisModalSuperposition", FormattedBool(mvm.Model.ProjectSettings.DoDynamicAnalysisModalSuperposition) },
            { "VariableOutputTimeSteps", FormattedBool(mvm.hasAnyImpactLoadsCombinations) },
            { "Seismic", GetSeismicText(mvm) },
            { nameof(mvm.ShallRunWajac), FormattedBool(mvm.ShallRunWajac) },
            { nameof(mvm.ShallRunMerger), FormattedBool(mvm.ShallRunMerger) },
            { nameof(mvm.ShallRunSestra), FormattedBool(mvm.ShallRunSestra) },
            { nameof(mvm.ShallRunSplice), FormattedBool(mvm.ShallRunSplice) },
            { nameof(mvm.ShallRunFloatingWasimSetup), FormattedBool(mvm.ShallRunFloatingWasimSetup) },
            { nameof(mvm.ShallRunFloatingWasimSnapshots), FormattedBool(mvm.ShallRunFloatingWasimSnapshots) },
            { nameof(mvm.ShallRunFloatingWasimStru), FormattedBool(mvm.ShallRunFloatingWasimStru) },
            { nameof(mvm.ShallRunFloatingWasimSolve), FormattedBool(mvm.ShallRunFloatingWasimSolve) },
            { nameof(mvm.ShallRunPostProcessing), FormattedBool(mvm.ShallRunPostProcessing) }
        };

        AddAdditionalEntries(trackingProperties, additionalProperties);

        return trackingProperties;
    }

    private static string GetAnalysisMethodText(MainWindowViewModel mvm)
    {
        // A null view model, model or AnalysisMethod, or a null ResponseReconstruction value,
        // gives "Null"; true is further split on IncludeMorisonLoads.
        string analysisMethodText = mvm?.Model?.ProjectSettings.AnalysisMethod?.ResponseReconstruction switch
                                    {
                                        true =>
                                            mvm.Model.ProjectSettings.ResponseReconstruction.IncludeMorisonLoads ? "Response Reconstruction Morison" : "Response Reconstruction",
                                        false => "Direct Load Generation",
                                        null => "Null"
                                    };

        return analysisMethodText;
    }

    private static string GetSeismicText(MainWindowViewModel mvm)
    {
        // Checks run in priority order: if both per-Z-level and per-node seismic are set, the
        // result is "Z-Level".
        if (mvm?.Model?.ProjectSettings is null)
            return "Null";

        if (mvm.Model.ProjectSettings.UseSeismicApplicationPerZLevel)
            return "Z-Level";

        if (mvm.Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode)
            return "Per Prescribed Node";

        // Only an explicit true selects this case.
        if (true == mvm.Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes)
            return "All Prescribed Nodes";

        return "None";
    }

    /// <summary>
    /// The bidirectional-wave count is computed only for Fixed structures and is 0 otherwise.
    /// </summary>
    internal static Dictionary<string, double> GetTrackingMetrics(MainWindowViewModel mvm, IDictionary<string, double>? additionalMetrics = null)
    {
        Dictionary<string, double> trackingMetrics = new Dictionary<string, double>
        {
            { nameof(mvm.NumberOfWindWaveCombinations), (double)mvm.NumberOfWindWaveCombinations },
            { nameof(mvm.NumberOfSelectedWindWaveCombinations), (double)mvm.NumberOfSelectedWindWaveCombinations },
            {
                "NumberOfSelectedWindWaveCombinationsWithBiDirectionalWaves",
                (double)(mvm.Model.ProjectSettings.StructureType == StructureType.Fixed ? mvm.NumberOfSelectedDlCsWithBiDirectionalWaves() : 0)
            }
        };

        AddAdditionalEntries(trackingMetrics, additionalMetrics);
        return trackingMetrics;
    }

    private static void AddAdditionalEntries<TKey, TValue>(IDictionary<TKey, TValue> sourceDictionary, IDictionary<TKey, TValue>? additionalEntries) where TKey : notnull
    {
        // Null or empty extras add nothing.
        if (additionalEntries is not { Count: > 0 })
            return;

        // Existing keys keep their values: an extra "AppVersion" entry is dropped.
        foreach ((TKey key, TValue value) in additionalEntries)
            sourceDictionary.TryAdd(key, value);
    }

    /// <summary>
    /// Lower-case text, unlike bool.ToString(), which gives "True" and "False".
    /// </summary>
    internal static string FormattedBool(bool value) => value ? "true" : "false";
}
