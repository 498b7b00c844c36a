// Stand-in for the Sesam Insight integrator's results uploader (MELVENIX.Sesam.Insight.Integrator.Upload):
// ingests the damage result tables of a container on the in-process Sesam Insight service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.DamageResults;
using SesamInsight.Explore.WebApi.Client;
using SesamInsight.Explore.WebApi.Client.Client;

namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    /// <summary>
    /// Sends the fatigue (FLS) and ultimate (ULS) results attached to it as the tables "FLS" and
    /// "ULS" of a private container.
    /// </summary>
    public class ResultsUploader
    {
        public const string FlsTableName = "FLS";
        public const string UlsTableName = "ULS";

        private List<FatDam> flsResults = new List<FatDam>();
        private List<UlsResultsTableRow> ulsResults = new List<UlsResultsTableRow>();
        private Configuration configuration;

        public ResultsUploader AttachFlsResults(List<FatDam> results, ResultExportScope scope)
        {
            flsResults = (results ?? new List<FatDam>())
                .Where(r => scope == ResultExportScope.All || r.DamSum > 0)
                .ToList();
            return this;
        }

        public ResultsUploader AttachUlsResults(List<UlsResultsTableRow> results)
        {
            ulsResults = results ?? new List<UlsResultsTableRow>();
            return this;
        }

        /// <summary>
        /// True when there is a result row to send.
        /// </summary>
        public bool ShouldIngestToAzureTables => flsResults.Any() || ulsResults.Any();

        public void AuthenticateWith(Configuration configuration)
        {
            this.configuration = configuration;
        }

        public Task UploadDamageResults(Guid privateContainerId)
        {
            if (!ShouldIngestToAzureTables)
            {
                return Task.CompletedTask;
            }

            if (configuration == null)
            {
                throw new ApiException(401, "Unauthorized: sign in to Sesam Insight first.");
            }

            return Task.Run(() =>
            {
                var service = SesamInsightService.At(configuration.BasePath);
                if (flsResults.Any())
                {
                    var rows = new List<string> { "Element\tElement number\tJoint\tSide\tHotspot\tDamage" };
                    rows.AddRange(flsResults.Select(r => string.Join('\t', r.ElementName, r.ElementNumber.ToString(CultureInfo.InvariantCulture),
                        r.JointName, r.SideDescription, r.HotspotNr.ToString(CultureInfo.InvariantCulture), r.DamSum.ToString("E6", CultureInfo.InvariantCulture))));
                    service.IngestTable(configuration.AccessToken, privateContainerId, FlsTableName, rows);
                }

                if (ulsResults.Any())
                {
                    var rows = new List<string> { "Member\tJoint\tLoad case\tUtilization\tPassed" };
                    rows.AddRange(ulsResults.Select(r => string.Join('\t', r.Member, r.Joint, r.MaximumUlsOfRuns?.LoadCaseName,
                        r.MaximumUlsOfRuns?.Utilization.ToString("F4", CultureInfo.InvariantCulture), r.CheckPassed ? "Yes" : "No")));
                    service.IngestTable(configuration.AccessToken, privateContainerId, UlsTableName, rows);
                }
            });
        }
    }
}
