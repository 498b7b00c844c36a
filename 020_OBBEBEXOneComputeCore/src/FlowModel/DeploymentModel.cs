using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// Defines all required dependencies for a job to execute,
    /// whether it's simple file copying or running native code on a machine.
    ///
    /// This is the easy-mode mode way to add application packages,
    /// but it's also possible to add custom <see cref="ApplicationReference"/>
    /// dependencies by adding it to <see cref="Applications"/>.
    /// </summary>
    [DataContract]
    public class DeploymentModel
    {
        /// <summary>
        /// The <see cref="ApplicationReference"/> objects to use when executing jobs.
        /// </summary>
        [DataMember]
        public List<ApplicationReference> Applications { get; set; } = new List<ApplicationReference>();

        /// <summary>
        /// Adds a application packaged application dependency that should be used for the execution of this job.
        /// </summary>
        /// <param name="packageId">Application package id</param>
        /// <param name="version">Specific package version, set to 'null' to automatically use the latest package</param>
        public void AddApplicationPackage(string packageId, string version = null)
        {
            // Duplicates are not detected, so each call appends a new reference.
            Applications.Add(new PackagedApplicationReference
            {
                ApplicationPackageId = packageId,
                Version = version
            });
        }

        /// <summary>
        /// Filters by runtime type, so subclasses of T are included.
        /// </summary>
        public IEnumerable<T> GetApplications<T>() where T : ApplicationReference
        {
            // Gives an empty sequence rather than null when Applications has been set to null.
            return Applications?.OfType<T>() ?? Array.Empty<T>();
        }
    }
}
