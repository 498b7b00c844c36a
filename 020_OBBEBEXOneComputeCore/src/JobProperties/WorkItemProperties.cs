/*
 * Builds a storable snapshot of a work item's identity fields and property bag. For a WorkUnit, it
 * also records where output files are sent and the directory that holds them, derived from the
 * output destination types.
 */
using System.Linq;
using System.Runtime.Serialization;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.FlowModel.DataTransfer;

namespace OBBEBEX.One.Compute.Core.JobProperties
{
    [DataContract]
    public class WorkItemProperties : FlowModelObject, IFlowModelItem
    {
        public WorkItemProperties()
        {
        }

        /// <summary>
        /// The base constructor gets the work item's own JObject, so this snapshot and the work
        /// item share one property bag.
        /// </summary>
        public WorkItemProperties(WorkItem workItem) : base(workItem.GetProperties())
        {
            JobId = workItem.JobId;
            Id = workItem.Id;
            Tag = workItem.Tag;
            ParentId = workItem.ParentId;
            BatchNumber = workItem.BatchNumber;
            if (workItem is WorkUnit wu)
            {
                // Flags are OR-ed together, so a unit with both kinds of destination records both.
                // A non-WorkUnit leaves ResultStorageType at its default and WorkItemDirectory
                // null.
                var locations = ResultStorageTypes.Unknown;
                if (wu.OutputFileSpecifications != null)
                {
                    if (wu.OutputFileSpecifications.Any(os => os.DestinationSpecification is ResultLakeStorageSpecification))
                    {
                        //the you can you can store both in the result lake and store in containers
                        locations |= ResultStorageTypes.ResultLake;
                        // The directory is built as job id, then "/", then unit id, for example
                        // "j1/w1".
                        WorkItemDirectory = wu.JobId + "/" + wu.Id;
                    }

                    var containerRule = wu.OutputFileSpecifications.FirstOrDefault(os =>
                        os.DestinationSpecification is BlobDirectorySpecification);
                    if (containerRule != null)
                    {
                        locations |= ResultStorageTypes.UserContainer;
                        // This assignment runs after the result-lake one, so when both
                        // destinations exist the directory ends up as the first blob
                        // specification's Directory.
                        WorkItemDirectory =
                            ((BlobDirectorySpecification) containerRule.DestinationSpecification).Directory;
                    }
                }

                ResultStorageType = locations;
            }
        }

        [DataMember]
        public string JobId { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Tag { get; set; }

        [DataMember]
        public string ParentId { get; set; }

        /// <summary>
        /// For WorkUnits - the result location
        /// </summary>
        [DataMember]
        public ResultStorageTypes ResultStorageType { get; set; }

        /// <summary>
        /// For WorkUnits - the result path
        /// </summary>
        [DataMember]
        public string WorkItemDirectory { get; set; }
    }
}
