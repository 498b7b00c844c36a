using System;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Prediction
{
    /// <summary>
    /// Estimates the run time of one wave/wind combination from the size of the model and the
    /// number of time steps. Each program costs a fixed rate per unit of work (CPU milliseconds
    /// per element in the water and wave time step for Wajac, per node and time step for the merge
    /// and Sestra, per element and output step for Framework).
    /// </summary>
    public static class Predictor
    {
        public const double WajacMillisecondsPerElementAndStep = 0.02;
        public const double MergerMillisecondsPerNodeAndStep = 0.002;
        public const double SestraMillisecondsPerNodeAndStep = 0.05;
        public const double FrameworkMillisecondsPerElementAndStep = 0.01;

        /// <summary>
        /// A dynamic analysis takes this many times a quasi-static one; modal superposition less.
        /// </summary>
        public const double DynamicFactor = 3.0;
        public const double ModalFactor = 1.5;

        public const long CoresPerRun = 1;
        public const double MegaBytesPerNode = 0.5;
        public const long BaseMegaBytes = 200;

        public class PredictorInput
        {
            public string FemFile { get; set; }

            public double MudLine { get; set; }

            public double WaterDepth { get; set; }

            public double WaterDepthDifference { get; set; }

            public double WaveTimeIncrement { get; set; }

            public double TimeIncrement { get; set; }

            public double OutputPostProcessingTimeIncrement { get; set; }

            public double SimLength { get; set; }

            public StructureType StructureType { get; set; }

            public WorkspaceType WorkspaceType { get; set; }

            public WorkflowType WorkflowType { get; set; }

            public bool DoDynamicAnalysis { get; set; }

            public bool DoDynamicAnalysisModal { get; set; }

            /// <summary>
            /// Which programs run: Wajac, the merge, Sestra, Framework.
            /// </summary>
            public (bool wajac, bool merger, bool sestra, bool framework) Applications { get; set; }
        }

        /// <summary>
        /// (CPU milliseconds, cores, peak memory in megabytes) of one combination; zeros when the
        /// model cannot be read.
        /// </summary>
        public static (long cpuTimeInMillies, long numberOfCores, long peakMemoryUsageInMtBytes) EstimateRuntimePerLoadCase(PredictorInput input)
        {
            int nodes;
            int elements;
            int wetElements;
            try
            {
                nodes = Nodes.GetNumberOfNodesInModel(input.FemFile);
                elements = Beams.GetNumberOfElementsInModel(input.FemFile);
                wetElements = Beams.GetNumberOfElementsBetweenSeaLevelAndMudLine(input.FemFile, input.MudLine, input.WaterDepth + input.WaterDepthDifference);
            }
            catch (Exception)
            {
                return (0L, 0L, 0L);
            }

            double waveSteps = Steps(input.SimLength, input.WaveTimeIncrement);
            double steps = Steps(input.SimLength, input.TimeIncrement);
            double outputSteps = Steps(input.SimLength, input.OutputPostProcessingTimeIncrement > 0 ? input.OutputPostProcessingTimeIncrement : input.TimeIncrement);

            double sestraFactor = input.DoDynamicAnalysisModal ? ModalFactor : input.DoDynamicAnalysis ? DynamicFactor : 1.0;
            double milliseconds = 0.0;
            if (input.Applications.wajac)
            {
                milliseconds += WajacMillisecondsPerElementAndStep * wetElements * waveSteps;
            }

            if (input.Applications.merger)
            {
                milliseconds += MergerMillisecondsPerNodeAndStep * nodes * steps;
            }

            if (input.Applications.sestra)
            {
                milliseconds += SestraMillisecondsPerNodeAndStep * sestraFactor * nodes * steps;
            }

            if (input.Applications.framework)
            {
                milliseconds += FrameworkMillisecondsPerElementAndStep * elements * outputSteps;
            }

            long memory = BaseMegaBytes + (long)Math.Ceiling(MegaBytesPerNode * nodes);
            return ((long)Math.Round(milliseconds), CoresPerRun, memory);
        }

        /// <summary>
        /// Credits of running the combinations in the cloud: CPU hours times credits per hour.
        /// </summary>
        public static double EstimatedAmountOfCredits(int numberOfCombinations, long cpuTimeInMilliesPerCombination, double creditsPerHour)
        {
            return numberOfCombinations * cpuTimeInMilliesPerCombination / 3600000.0 * creditsPerHour;
        }

        private static double Steps(double length, double increment)
        {
            return increment > 0 ? Math.Ceiling(length / increment) : 0.0;
        }
    }
}
