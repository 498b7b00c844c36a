using System;
using System.Collections.Concurrent;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Tasks;
using GALDALOR.Sesam.Wind.ExecutionModel.Tasks.SesamCore;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace MELVENIX.Sesam.Wind.Workflow
{
    /// <summary>
    /// The task definitions a wind analysis job is started with, by name. Each built-in definition
    /// is the chain of execution model tasks its name stands for, run one after another; every step
    /// runs only when the load case's run settings switch it on, so the same chain serves a full
    /// analysis and a rerun of some of its steps. A definition added under a name replaces the
    /// built-in one.
    /// </summary>
    public static class TaskRepository
    {
        private static readonly ConcurrentDictionary<string, WindAnalysisTaskDefinition> addedDefinitions = new ConcurrentDictionary<string, WindAnalysisTaskDefinition>();

        public static void AddTaskDefinition(string name, string description, Func<IExecutableTask> factory)
        {
            addedDefinitions[name] = new WindAnalysisTaskDefinition(name, description, factory);
        }

        /// <summary>
        /// The definition with the given name. The number of additional post-processing files adds
        /// one Framework run per additional journal file after the default one. An unknown name
        /// gives an ArgumentException.
        /// </summary>
        public static WindAnalysisTaskDefinition GetTaskDefinition(string name, int numberOfAdditionalPostProcessingFiles = 0)
        {
            if (addedDefinitions.TryGetValue(name, out var added))
            {
                return added;
            }

            switch (name)
            {
                case "WaveWindLoadCaseAnalysisTask":
                    return new WindAnalysisTaskDefinition(name, "Wave/wind load case analysis of a fixed structure",
                        () => WaveWindLoadCaseAnalysis(numberOfAdditionalPostProcessingFiles));
                case "WaveWindLoadCaseLoadFactorsAnalysisTask":
                    return new WindAnalysisTaskDefinition(name, "Wave/wind load case analysis with permanent loads and load factors (ULS static)",
                        () => WaveWindLoadCaseLoadFactorsAnalysis(numberOfAdditionalPostProcessingFiles));
                case "WaveWindLoadCasePileSoilAnalysisTask":
                    return new WindAnalysisTaskDefinition(name, "Wave/wind load case analysis with pile-soil interaction",
                        () => WaveWindLoadCasePileSoilAnalysis(numberOfAdditionalPostProcessingFiles));
                case "SuperElementLoadCaseAnalysisTask":
                    return new WindAnalysisTaskDefinition(name, "Superelement creation for the turbine load calculation",
                        SuperElementLoadCaseAnalysis);
                case "FloatingAnalysisTask":
                    return new WindAnalysisTaskDefinition(name, "Load case analysis of a floating structure",
                        FloatingAnalysis);
                case "FloatingPrecomputeUnitResponseTask":
                    return new WindAnalysisTaskDefinition(name, "Precompute the unit responses of a floating structure",
                        FloatingPrecomputeUnitResponse);
                case "FloatingAnalysisResponseReconstructionTask":
                    return new WindAnalysisTaskDefinition(name, "Load case analysis of a floating structure by response reconstruction",
                        FloatingAnalysisResponseReconstruction);
                case "BladedToSinConverterTask":
                    return new WindAnalysisTaskDefinition(name, "Convert a Bladed results file to a SIN file",
                        () => Sequence(When(lc => lc.RunBladedToSinConverter, new BladedToSinConverterTask())));
                case "VtsToInterfaceConverterTask":
                    return new WindAnalysisTaskDefinition(name, "Convert a VTS file to an interface loads file",
                        () => Sequence(When(lc => lc.RunVtsToInterfaceConverter, new VtsToInterfaceConverterTask())));
                case "BHawCToInterfaceConverterTask":
                    return new WindAnalysisTaskDefinition(name, "Convert a BHawC file to an interface loads file",
                        () => Sequence(When(lc => lc.RunBHawCToInterfaceConverter, new BHawCToInterfaceConverterTask())));
                default:
                    throw new ArgumentException($"No task definition named {name}", nameof(name));
            }
        }

        private static IExecutableTask WaveWindLoadCaseAnalysis(int numberOfAdditionalPostProcessingFiles)
        {
            var chain = Sequence(
                When(lc => lc.RunWajac, new WajacTask()),
                When(lc => lc.RunMerger, new WindMergeTask()),
                When(lc => lc.RunSeismicAccelerationMerger, new SeismicAccelerationMergeTask()),
                Sestra());
            AddPostProcessingAndCleanUp(chain, numberOfAdditionalPostProcessingFiles);
            return chain;
        }

        /// <summary>
        /// The permanent loads are analysed first in their own folder; the SIN merge joins their
        /// results with the dynamic ones, and Framework runs once with each permanent load set.
        /// </summary>
        private static IExecutableTask WaveWindLoadCaseLoadFactorsAnalysis(int numberOfAdditionalPostProcessingFiles)
        {
            var chain = Sequence(
                When(lc => lc.RunWajac, new StaticLoadCaseBuoyancyWajacTask()),
                When(lc => lc.RunSestra, new StaticLoadCaseSestraTask()),
                When(lc => lc.RunWajac, new WajacTask()),
                When(lc => lc.RunMerger, new WindMergeTask()),
                When(lc => lc.RunSeismicAccelerationMerger, new SeismicAccelerationMergeTask()),
                Sestra(),
                When(lc => lc.RunSestra, new SinMergeTask()),
                When(lc => lc.RunPostProcessing, new FrameworkTask { IsUlsRunWithFirstPermLoad = true }),
                When(lc => lc.RunPostProcessing, new FrameworkTask { IsUlsRunWithSecondPermLoad = true }));
            for (int i = 1; i <= numberOfAdditionalPostProcessingFiles; i++)
            {
                chain.AddSubTask(When(lc => lc.RunPostProcessing, new FrameworkTask { NumberOfFrameworkJnlFileToUse = i, IsUlsRunWithFirstPermLoad = true }));
                chain.AddSubTask(When(lc => lc.RunPostProcessing, new FrameworkTask { NumberOfFrameworkJnlFileToUse = i, IsUlsRunWithSecondPermLoad = true }));
            }

            chain.AddSubTask(When(lc => lc.RunCleanUp, new CleanUpTask()));
            return chain;
        }

        /// <summary>
        /// Gensod writes the soil springs and Splice solves the pile-soil model; Splice stands in
        /// for Sestra when it runs.
        /// </summary>
        private static IExecutableTask WaveWindLoadCasePileSoilAnalysis(int numberOfAdditionalPostProcessingFiles)
        {
            var chain = Sequence(
                When(lc => lc.RunWajac, new WajacTask()),
                When(lc => lc.RunMerger, new WindMergeTask()),
                When(lc => lc.RunSeismicAccelerationMerger, new SeismicAccelerationMergeTask()),
                When(lc => lc.RunGensod, new GensodTask()),
                When(lc => lc.RunSplice, new SpliceTask()),
                Sestra());
            AddPostProcessingAndCleanUp(chain, numberOfAdditionalPostProcessingFiles);
            return chain;
        }

        /// <summary>
        /// The calm-sea gravity case and the eigenvalue case come before the wave load case; the
        /// superelement is then reduced from the wave loads Wajac writes for the turbine interface.
        /// </summary>
        private static IExecutableTask SuperElementLoadCaseAnalysis()
        {
            return Sequence(
                When(lc => lc.RunCalmSeaGravityBHawCLoadCase, new CalmSeaGravityBHawCLoadCaseTask()),
                When(lc => lc.RunCalmSeaGravityBHawCLoadCase, new SestraCalmSeaGravityBHawCLoadCaseTask()),
                When(lc => lc.RunBHawCEigenvalueLoadCase, new SestraBHawCEigenValueLoadCaseTask()),
                When(lc => lc.CreateWaveHeightFileLoadCase && lc.RunWajac, new WajacForBHawCTask()),
                When(lc => lc.RunSeismicAccelerationMerger, new SeismicAccelerationMergeTask()),
                When(lc => lc.RunConversionToBHawC && lc.RunSestra,
                    new ConditionalTask<SesamWindLoadcase> { If = lc => lc.UseMultipleLoadsFiles, Then = new MLFSestraForBHawCTask(), Else = new SestraForBHawCTask() }),
                When(lc => lc.RunCleanUp, new CleanUpTask()));
        }

        /// <summary>
        /// After the Wasim steps, with Sesam Core input Sesam Core runs Sestra and the fatigue
        /// analysis together, or post-processes earlier Sestra results when Sestra is not run;
        /// without it Sestra and Framework run as for a fixed structure.
        /// </summary>
        private static IExecutableTask FloatingAnalysis()
        {
            return Sequence(
                When(lc => lc.RunFloatingWasimSetup, new WasimSetupTask()),
                When(lc => lc.RunFloatingWasimSolve, new WasimSolveTask()),
                When(lc => lc.RunFloatingWasimSnapshots, new WasimSnapshotsTask()),
                When(lc => lc.RunFloatingWasimStru, new WasimStruTask()),
                When(lc => lc.RunSesamCore && lc.RunSestra, new SesamCoreFatigueAnalysisTask()),
                When(lc => lc.RunSesamCore && !lc.RunSestra && lc.RunPostProcessing, new SesamCorePostprocessingTask()),
                When(lc => !lc.RunSesamCore && lc.RunSestra, SestraVariant()),
                When(lc => !lc.RunSesamCore && lc.RunPostProcessing, new FrameworkTask()),
                When(lc => lc.RunCleanUp, new CleanUpTask()));
        }

        private static IExecutableTask FloatingPrecomputeUnitResponse()
        {
            return Sequence(
                When(lc => lc.RunFloatingWasimSetup, new WasimSetupTask()),
                new SesamCorePreComputeUnitResponseTask(),
                When(lc => lc.RunCleanUp, new CleanUpTask()));
        }

        /// <summary>
        /// The responses are rebuilt by Sesam Core from the precomputed unit responses, with the
        /// fatigue checks, so the Wasim solve and the structural analysis are not run.
        /// </summary>
        private static IExecutableTask FloatingAnalysisResponseReconstruction()
        {
            return Sequence(
                When(lc => lc.RunFloatingWasimSetup, new WasimSetupTask()),
                new SesamCoreResponseReconstructionTask(),
                When(lc => lc.RunCleanUp, new CleanUpTask()));
        }

        /// <summary>
        /// Sestra with multiple loads files when the load case uses them, the plain Sestra run
        /// otherwise.
        /// </summary>
        private static IExecutableTask<SesamWindLoadcase> Sestra()
        {
            return When(lc => lc.RunSestra, SestraVariant());
        }

        private static IExecutableTask<SesamWindLoadcase> SestraVariant()
        {
            return new ConditionalTask<SesamWindLoadcase> { If = lc => lc.UseMultipleLoadsFiles, Then = new MLFSestraTask(), Else = new SestraTask() };
        }

        private static void AddPostProcessingAndCleanUp(CompositeExecutableTask chain, int numberOfAdditionalPostProcessingFiles)
        {
            for (int i = 0; i <= numberOfAdditionalPostProcessingFiles; i++)
            {
                chain.AddSubTask(When(lc => lc.RunPostProcessing, new FrameworkTask { NumberOfFrameworkJnlFileToUse = i }));
            }

            chain.AddSubTask(When(lc => lc.RunCleanUp, new CleanUpTask()));
        }

        private static CompositeExecutableTask Sequence(params IExecutableTask[] tasks)
        {
            return new CompositeExecutableTask(tasks) { RunSequentially = true };
        }

        private static IExecutableTask<SesamWindLoadcase> When(Func<SesamWindLoadcase, bool> condition, IExecutableTask<SesamWindLoadcase> task)
        {
            return new ConditionalTask<SesamWindLoadcase> { If = condition, Then = task };
        }
    }
}
