/*
 * Holds a container name and a list of file entries.
 */
using System.Collections.Generic;

namespace OBBEBEX.One.Compute.Core.FlowModel
{
    public class ContainerResources
    {
        public string ContainerName { get; set; }

        public List<string> Files { get; set; }
    }
}
