/*
 * Deletes files from a load case's working directory according to its clean-up specifications, as
 * a task with zero estimated duration. ExecuteTask runs the deletion only when both CleanUpData
 * and its specification list are present.
 */
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks
{
    public class CleanUpTask : ExecutableTaskBase<SesamWindLoadcase>
    {
        public CleanUpTask()
        {
            Name           = "Run CleanUp";
            EstimatedDuration = 0;
        }

        protected override void ExecuteTask(IScope scope, SesamWindLoadcase data)
        {
            if (data.CleanUpData?.CleanUpSpecifications != null)
            {
                DeleteFiles(data);
            }
        }

        /// <summary>
        /// Applies each specification in turn, using its own delete and exclude patterns plus the
        /// shared folder string. The result is true if at least one specification reported a
        /// deletion; a true result does not stop the loop.
        /// </summary>
        private static bool DeleteFiles(SesamWindLoadcase data)
        {
            bool hasDeletedSomeFiles = false;
            if (data.CleanUpData.CleanUpSpecifications != null)
            {
                foreach (DeleteSpecification deleteSpecification in data.CleanUpData.CleanUpSpecifications)
                {
                    if (ExecutionFileHelper.DeleteFilesAccordingToPatterns(data.WorkingDirectory,
                                                                           deleteSpecification.DeletePatterns,
                                                                           deleteSpecification.ExcludePatterns,
                                                                           data.CleanUpData.FolderString))
                    {
                        hasDeletedSomeFiles = true;
                    }
                }
            }
            return hasDeletedSomeFiles;
        }
    }
}
