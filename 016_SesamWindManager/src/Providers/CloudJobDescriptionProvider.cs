/*
 * Turns a job's semicolon-separated JobDescription property into a job type and a readable
 * description. Keys are matched against the superelement table, where the first hit returns type
 * "Superelement" at once, and against the analysis table, whose texts are joined with commas under
 * type "Analysis"; unknown keys are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Extensions;

namespace SesamWindManager.Providers;

public sealed class CloudJobDescriptionProvider
{
    public (string? jobType, string? jobDescription) CreateJobDescription((JobInfo job, JobProperties userJobsProperties) job)
    {
        (var _, JobProperties userJobsProperties) = job;

        // Jobs without a JobDescription property get (null, null).
        if (userJobsProperties.Properties.Any(p => p.Name == nameof(CommonConstants.JobDescription)))
        {
            var jobDescriptionValue = userJobsProperties[nameof(CommonConstants.JobDescription)];
            return CreateJobDescription(jobDescriptionValue);
        }

        return (null, null);
    }

    internal static (string? jobType, string? jobDescription) CreateJobDescription(string? jobDescriptionValue)
    {
        if (string.IsNullOrEmpty(jobDescriptionValue))
        {
            return (null, null);
        }

        string eventJobDescription = string.Empty;

        // Empty and whitespace-only pieces are dropped, so "A;;B; " yields A and B.
        var allJobDescriptions = InterpretJobDescriptionValue(jobDescriptionValue);

        var analysisJobDescriptions = CommonConstants.GetAnalysisJobDescriptions();
        var superelementJobDescriptions = CommonConstants.GetSuperelementJobDescriptions();

        string eventJobType = string.Empty;

        foreach (var jobKey in allJobDescriptions)
        {
            // A superelement key wins even after analysis keys were collected: for "A;S", with A
            // an analysis key and S a superelement key, the result is only S's superelement
            // description.
            if (superelementJobDescriptions.TryGetValue(jobKey, out _))
            {
                return ("Superelement", superelementJobDescriptions[jobKey]);
            }

            if (analysisJobDescriptions.TryGetValue(jobKey, out _))
            {
                if (string.IsNullOrEmpty(eventJobType))
                {
                    eventJobType = "Analysis";
                }

                if (!string.IsNullOrEmpty(eventJobDescription))
                {
                    eventJobDescription += ", ";
                }
                eventJobDescription += analysisJobDescriptions[jobKey];
            }
        }

        // When no key matches, both values are empty strings, not null.
        return (eventJobType, eventJobDescription);
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public static List<string> InterpretJobDescriptionValue(string? key) => string.IsNullOrEmpty(key) ? new List<string>() : key.Split(';').Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
}
