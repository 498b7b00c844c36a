using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using OBBEBEX.One.Compute.Core.FlowModel;
using MELVENIX.Sesam.Wind.Helpers.Date;
using TimeZone = MELVENIX.Sesam.Wind.Helpers.Date.TimeZone;

namespace SesamWindManager.Models
{
    /// <summary>
    /// Class <see cref="CloudWorkspace"/> describes the name of a Sesam Wind cloud workspace and
    /// the cloud workspace status.
    /// </summary>
    public class CloudWorkspace
    {
        /// <summary>
        /// Constructor for <see cref="CloudWorkspace"/>.
        /// </summary>
        /// <param name="name">The cloud workspace name</param>
        /// <param name="status">The cloud workspace status (Active/Archived)</param>
        /// <param name="job">The cloud job information (may be null)</param>
        public CloudWorkspace(string name, string status, JobInfo job)
        {
            // Without a job, the start date, time and tooltip fields are never set and stay null,
            // and Job stays null too.
            if (job != null)
            {
                // TimeZone.GetLocalTime is not shown, so the meaning of the second argument is
                // taken from the call as it stands.
                DateTime LocalDateTime = TimeZone.GetLocalTime(job.StartTime, true);

                // zero padded strings for formatting
                StartDate = $"{LocalDateTime.Year:0000}-{LocalDateTime.Month:00}-{LocalDateTime.Day:00}";
                // Fixed-width fields give a sortable form, e.g. 9:05:03 becomes "09:05:03" and
                // 2024-3-7 becomes "2024-03-07".
                StartTime = $"{LocalDateTime.Hour:00}:{LocalDateTime.Minute:00}:{LocalDateTime.Second:00}";

                // for ToolTips
                StartedOnTime = (!string.IsNullOrEmpty(job.ClientReference)) ? StartDate + ", " + StartTime : string.Empty;

                // A non-empty client reference replaces the given name, so Name and DisplayName
                // show the job's reference instead of the workspace name.
                Name  = (!string.IsNullOrEmpty(job.ClientReference)) ? job.ClientReference : name;
                Status = status;
                Job = job;
            }
            else
            {
                Name = name;
                Status = status;
            }
        }

        /// <summary>
        /// Cloud workspace name.
        /// </summary>
        public string                DisplayName
        {
            get
            {
                // A null Status concatenates as empty, giving e.g. "Wind01 ()" rather than
                // throwing.
                string  retVal  = Name + " (" + Status + ")";

                return retVal;
            }
        }

        /// <summary>
        /// Cloud workspace name.
        /// </summary>
        public string                Name
        {
            get;
        }

        /// <summary>
        /// Cloud workspace status (Active/Archived).
        /// </summary>
        public string                Status
        {
            get;
        }

        /// <summary>
        /// Cloud job information indicating the status of the cloud job.
        /// </summary>
        public JobInfo               Job
        {
            get;
        }

        /// <summary>
        /// Job type.
        /// </summary>
        public string                JobType
        {
            get;
            set;
        }

        /// <summary>
        /// Job description (for meta-job: User notes).
        /// </summary>
        public string                Description
        {
            get;
            set; 
        }

        /// <summary>
        /// Job start date.
        /// </summary>
        public string                StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Job start time.
        /// </summary>
        public string                StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// Job start time (used for ToolTip - blank if not selected).
        /// </summary>
        public string                StartedOnTime
        {
            get;
            set;
        }

        /// <summary>
        /// Return a string representation of this object, i.e. the class name of this object and the display name of
        /// the Cloud Workspace.
        /// </summary>
        /// <returns>A string with class name and Cloud Workspace display name</returns>
        public override string ToString()
        {
            // Invariant culture keeps the output the same on any machine, since DisplayName is
            // already fixed text.
            string  retVal  = string.Format(CultureInfo.InvariantCulture,
                                            "{0} (DisplayName: {1})",
                                            GetType().Name,
                                            DisplayName);

            return retVal;
        }
    }
}
