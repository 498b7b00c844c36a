/*
 * Collects a user's cloud jobs for one workspace and sorts them into caller-supplied lists of
 * finished (completed, faulted, aborted) and active (executing, pending, created) workspaces.
 * GetWorkspacesAndJobs first has GetUserJobsPropertyLookup build a lookup keyed by timestamped
 * workspace name; that method fetches all jobs, gets every job-properties segment through
 * GetUserJobsPropertyLookupInternal, and pairs each matching job with its properties. Each entry
 * is then wrapped in a CloudWorkspace whose type and description come from
 * CloudJobDescriptionProvider. Each of the three methods logs and rethrows exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.PlatformClient;
using OBBEBEX.One.Compute.Core.Scheduling;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Logger;

using SesamWindManager.Models;

namespace SesamWindManager.Providers;

public sealed class CloudWorkspaceInformationProvider
{
    private readonly CloudJobDescriptionProvider cloudJobDescriptionProvider = new CloudJobDescriptionProvider();

    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Both lists are appended to, never cleared; a category is filled only when its flag is set
    /// and its list is non-null. selectFirstCompleted is passed on to limit how far back jobs are
    /// read.
    /// </summary>
    public async Task GetWorkspacesAndJobs(string clientWorkspaceName, string workspaceId, IOneComputePlatformClient client, bool completedFaultedAborted, bool executingPendingCreated,
                                           List<CloudWorkspace>? completedFaultedAbortedWorkspaces, List<CloudWorkspace>? executingPendingCreatedWorkspaces, bool selectFirstCompleted)
    {
        var userJobPropertyLookup = new Dictionary<string, (JobInfo job, JobProperties userJobsProperties)>();
        await GetUserJobsPropertyLookup(clientWorkspaceName, workspaceId, client, userJobPropertyLookup, selectFirstCompleted);
        try
        {
            foreach (string workspaceTimestamped in userJobPropertyLookup.Keys)
            {
                var job = userJobPropertyLookup[workspaceTimestamped];
                string status = job.job.Status.ToString();

                // The two status sets do not overlap, so each job lands in at most one list.
                if (completedFaultedAborted && completedFaultedAbortedWorkspaces is not null)
                {
                    if (job.job.Status == WorkStatus.Completed || job.job.Status == WorkStatus.Faulted || job.job.Status == WorkStatus.Aborted)
                    {
                        var completedFaultedAbortedWorkspace = new CloudWorkspace(workspaceTimestamped, status, job.job);
                        // A missing type or description leaves the CloudWorkspace defaults in
                        // place, as do the empty strings returned when no description key is
                        // known.
                        var (jobType, jobDescription) = cloudJobDescriptionProvider.CreateJobDescription(job);
                        if (!string.IsNullOrEmpty(jobType))
                        {
                            completedFaultedAbortedWorkspace.JobType = jobType;
                        }
                        if (!string.IsNullOrEmpty(jobDescription))
                        {
                            completedFaultedAbortedWorkspace.Description = jobDescription;
                        }
                        completedFaultedAbortedWorkspaces.Add(completedFaultedAbortedWorkspace);
                    }
                }

                if (executingPendingCreated && executingPendingCreatedWorkspaces is not null)
                {
                    if (job.job.Status == WorkStatus.Executing || job.job.Status == WorkStatus.Pending || job.job.Status == WorkStatus.Created)
                    {
                        var executingPendingCreatedWorkspace = new CloudWorkspace(workspaceTimestamped, status, job.job);
                        var (jobType, jobDescription) = cloudJobDescriptionProvider.CreateJobDescription(job);
                        if (!string.IsNullOrEmpty(jobType))
                        {
                            executingPendingCreatedWorkspace.JobType = jobType;
                        }
                        if (!string.IsNullOrEmpty(jobDescription))
                        {
                            executingPendingCreatedWorkspace.Description = jobDescription;
                        }
                        executingPendingCreatedWorkspaces.Add(executingPendingCreatedWorkspace);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log.Error("Exception in: GetWorkspacesAndJobs: ", e);
            throw;
        }
    }

    /// <summary>
    /// Fills the given dictionary, keyed by each job's TimeStampedWorkspaceName property, with the
    /// newest matching job and its properties.
    /// </summary>
    private async Task GetUserJobsPropertyLookup(string clientWorkspaceName, string workspaceId, IJobSchedulingClient client, IDictionary<string, (JobInfo job, JobProperties userJobsProperties)> userJobPropertyLookup, bool selectFirstCompleted)
    {
        try
        {
            if (Log.IsInfoEnabled)
                Log.Info("GetUserJobsPropertyLookup; Starting to retrieve jobs...");
            IEnumerable<JobInfo> userJobs = await client.GetJobsAsync();
            if (Log.IsInfoEnabled)
                Log.Info($"{nameof(GetUserJobsPropertyLookup)};  - Retrieved {userJobs.Count()} jobs...");

            // Jobs without a client reference are dropped whether or not a workspace id is given.
            userJobs = userJobs.Where(j => !string.IsNullOrEmpty(j.ClientReference));
            // Without a workspace id, jobs are filtered by client reference name here; with one,
            // the filter waits for each job's WorkspaceId property below.
            if (string.IsNullOrEmpty(workspaceId))
            {
                userJobs = userJobs.Where(j => j.ClientReference.Is(clientWorkspaceName));
            }
            // Newest first, so the first job seen per timestamped name is the most recently
            // started one.
            userJobs = userJobs.OrderByDescending(j => j.StartTime);

            if (Log.IsInfoEnabled)
                Log.Info("GetUserJobsPropertyLookup; Starting to retrieve jobs properties...");
            // Properties are fetched for all of the user's jobs in one pass, independent of the
            // filters above.
            var userJobsPropertiesLookup = await GetUserJobsPropertyLookupInternal(client);
            if (Log.IsInfoEnabled)
                Log.Info($" - Retrieved jobs properties for {userJobsPropertiesLookup.Count} jobs...");

            foreach (JobInfo job in userJobs)
            {
                // Jobs with no properties entry are skipped.
                if (userJobsPropertiesLookup.TryGetValue(job.JobId, out JobProperties? userJobsProperties))
                {
                    // A job is rejected here only when its WorkspaceId property is non-empty and
                    // differs; an empty property keeps it. Without a workspace id or without that
                    // property, the client reference must match instead.
                    if (!string.IsNullOrEmpty(workspaceId) && userJobsProperties.Properties.Any(p => p.Name == "WorkspaceId"))
                    {
                        var userJobsWorkspaceId = userJobsProperties["WorkspaceId"];
                        if (!string.IsNullOrEmpty(userJobsWorkspaceId) && userJobsWorkspaceId != workspaceId)
                        {
                            continue;
                        }
                    }
                    else if(!job.ClientReference.Is(clientWorkspaceName))
                    {
                        continue;
                    }

                    var userJobsTimeStampedWorkspaceName = userJobsProperties[nameof(CommonConstants.TimeStampedWorkspaceName)];
                    // Jobs with an empty timestamped name are not added.
                    if (!string.IsNullOrEmpty(userJobsTimeStampedWorkspaceName))
                    {
                        // Older jobs with an already stored name are ignored.
                        if (!userJobPropertyLookup.ContainsKey(userJobsTimeStampedWorkspaceName))
                        {
                            userJobPropertyLookup.Add(userJobsTimeStampedWorkspaceName, (job, userJobsProperties));
                        }
                        // Checks the stored, newest job for this name. Example: newest-first jobs
                        // J1 (workspace A, Executing) and J2 (workspace B, Completed) stop the
                        // loop after J2, keeping A and B and skipping all older jobs.
                        if (selectFirstCompleted && userJobPropertyLookup[userJobsTimeStampedWorkspaceName].job.Status == WorkStatus.Completed)
                        {
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log.Error("Exception in: GetUserJobsPropertyLookup: ", e);
            throw;
        }
    }

    /// <summary>
    /// Pages through job properties, starting with an empty token and stopping when the returned
    /// token is empty, then keys the results by JobId.
    /// </summary>
    private static async Task<Dictionary<string, JobProperties>> GetUserJobsPropertyLookupInternal(IJobSchedulingClient client)
    {
        try
        {
            var userAllJobsProperties = new List<JobProperties>();
            var continuationToken = string.Empty;
            bool moreSegments;
            do
            {
                JobPropertiesSegment jobPropertiesSegment = await client.GetJobPropertiesInSegmentsAsync(continuationToken);
                userAllJobsProperties.AddRange(jobPropertiesSegment.JobProperties);
                if (Log.IsInfoEnabled)
                    Log.Info($" - Retrieved job properties segment for {jobPropertiesSegment.JobProperties.Length} jobs - new total: {userAllJobsProperties.Count}");

                continuationToken = jobPropertiesSegment.ContinuationToken;
                moreSegments = !string.IsNullOrEmpty(continuationToken);
                if (Log.IsInfoEnabled)
                {
                    var continuationMessage = moreSegments ? "At least one more job properties segment exists - retrieving next segment..." : "All job properties segments have been retrieved";
                    Log.Info($" - {continuationMessage}");
                }
            }
            while (moreSegments);

            // A JobId repeated across segments makes ToDictionary throw, which is logged and
            // rethrown.
            return userAllJobsProperties.ToDictionary(jobProperties => jobProperties.JobId);
        }
        catch (Exception e)
        {
            Log.Error("Exception in: GetUserJobsPropertyLookupInternal: ", e);
            throw;
        }
    }
}
