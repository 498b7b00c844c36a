using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using GALDALOR.Sesam.Wind.ExecutionModel;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using OBBEBEX.One.Compute.Core.Worker;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.StructureCompute
{
    /// <summary>
    /// The cloud side of the wind service: runs the load case of a work unit with the task
    /// definition the work unit names, as a local run does: the work unit's working directory,
    /// which holds the uploaded input files, stands for the workspace, and the load case runs in
    /// its sub folder named by the work unit's tag. Reports the analysis' progress and returns its
    /// last status message.
    /// </summary>
    public class SesamWindWorker : IWorker
    {
        /// <summary>
        /// The work unit property that names the task definition.
        /// </summary>
        public const string TaskDefinitionProperty = "TaskDefinition";

        public ILogger Logger { get; set; }

        public async Task<object> ExecuteAsync(IWorkerExecutionStatusNotificationService workerExecutionStatusNotificationService, IWorkUnit workInstance,
            IEnumerable<Result> dependencyResults)
        {
            var workUnit = (WorkUnit)workInstance;
            using var reader = new StringReader(workUnit.GetInput<string>());
            var loadCase = (SesamWindLoadcase)new XmlSerializer(typeof(SesamWindLoadcase)).Deserialize(reader);
            loadCase.ProjectDirectory = workUnit.WorkingDirectory;
            loadCase.WorkingDirectory = Directory.CreateDirectory(Path.Combine(workUnit.WorkingDirectory, workUnit.Tag)).FullName;
            var definition = TaskRepository.GetTaskDefinition(workUnit[TaskDefinitionProperty], loadCase.Model.ProjectSettings.GetNumberOfAdditionalPostProcessingFiles());

            var job = new WindAnalysisJob(definition, loadCase.Combination, loadCase);
            job.PropertyChanged += (sender, e) => workerExecutionStatusNotificationService?.UpdateProgress(job.Progress, job.StatusMessage);
            job.RunLoadCaseAnalysis();
            await Task.Run(job.WaitForJobToComplete);
            return job.StatusMessage;
        }
    }
}
