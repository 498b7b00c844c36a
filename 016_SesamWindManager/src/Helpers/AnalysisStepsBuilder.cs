/*
 * Copies the analysis steps selected on the main window view model into a new AnalysisSteps
 * object, one flag per step.
 */
using SesamWindManager.ViewModel;


namespace SesamWindManager.Helpers
{
    public static class AnalysisStepsBuilder
    {
        public static SesamWindManager.Models.AnalysisSteps GetStepsToRun(MainWindowViewModel vm)
        {
            // Eight flags are read directly from the view model, so vm must not be null. The
            // precompute unit response and response reconstruction flags are read from
            // vm.Model.General instead, and both become false when General is null.
            return new SesamWindManager.Models.AnalysisSteps()
            {
                RunMerger = vm.ShallRunMerger,
                RunWajac = vm.ShallRunWajac,
                RunSestra = vm.ShallRunSestra,
                RunPostProcessing = vm.ShallRunPostProcessing,
                RunFloatingWasimSetup = vm.ShallRunFloatingWasimSetup,
                RunFloatingWasimSolve = vm.ShallRunFloatingWasimSolve,
                RunFloatingWasimSnapshots = vm.ShallRunFloatingWasimSnapshots,
                RunFloatingWasimStru = vm.ShallRunFloatingWasimStru,
                RunPrecomputeUnitResponse = vm.Model.General?.ShallRunPrecomputeUnitResponse ?? false,
                RunResponseReconstruction = vm.Model.General?.ShallRunResponseReconstruction ?? false,
            };
        }
    }
}
