using System.IO;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace MELVENIX.Sesam.Wind.StructureCompute
{
    /// <summary>
    /// Downloads the files of one work item of a finished cloud job to the load case directory,
    /// as its download specification tells.
    /// </summary>
    public class DownloadFilesTask : ExecutableTaskBase<DownloadSpecification>
    {
        public DownloadFilesTask()
        {
            Name = "Download files";
            EstimatedDuration = 0;
        }

        protected override void ExecuteTask(IScope scope, DownloadSpecification data)
        {
            Directory.CreateDirectory(data.LocalDestinationDirectory);
            data.DownloadAsync().GetAwaiter().GetResult();
        }
    }
}
