/*
 * Names an application package by id and version; DeploymentModel.AddApplicationPackage creates
 * these.
 */
using System.Runtime.Serialization;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    public class PackagedApplicationReference : ApplicationReference
    {
        [DataMember]
        public string ApplicationPackageId { get; set; }

        [DataMember]
        public string Version { get; set; }
    }
}
