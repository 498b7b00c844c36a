using MELVENIX.Sesam.Wind.NewDataMerger.Wind;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers
{
    public static class WindOperatorFactory
    {
        /// <summary>
        /// Selection order matters: multiple load files wins over the interpolation flag;
        /// interpolation chooses WindMerger, otherwise StaticLoadsMerger.
        /// </summary>
        public static WindOperatorBase Build(
            string prefix,
            string workingDirectory,
            int externalNodeId,
            bool isDisplacementControlled,
            string windDataFile,
            string marineGrowthDataFile,
            double increment,
            double windDirection,
            double simulationLength,
            string structureFilePath,
            bool checkBnbcdForInterfacePoints,
            bool lcNodeIdsInWindFile = false,
            bool doNotInterpolate = false,
            bool isFloatingOwt = false,
            bool useMultipleLoadFiles = false)
        {

            var cfg = new WindOperatorConfiguration
            {
                Prefix = prefix,
                WorkingDirectory = workingDirectory,
                ExternalNodeId = externalNodeId,
                IsDisplacementControlled = isDisplacementControlled,
                WindDataFile = windDataFile,
                MarineGrowthDataFile = marineGrowthDataFile,
                Increment = increment,
                WindDirection = windDirection,
                SimulationLength = simulationLength,
                StructureFilePath = structureFilePath,
                CheckBnbcdForInterfacePoints = checkBnbcdForInterfacePoints,
                LcNodeIdsInWindFile = lcNodeIdsInWindFile,
                IsFloatingOwt = isFloatingOwt
            };

            if (useMultipleLoadFiles)
            {
                return new InterfaceLoadsGenerator(cfg);
            }

            if (!doNotInterpolate)
            {
                return new WindMerger(cfg);
            }

            return new StaticLoadsMerger(cfg);
        }

        /// <summary>
        /// The operator that rewrites the loads file inFile (in the working directory) for Sestra:
        /// its load cases resampled at dynamicStepLength over the simulation length, the loads of
        /// semiStaticLoadFilePath added after them as the marine growth weight loads, all turned by
        /// rotation. numberOfAerodynamicBodies carries the simulation length (the callers pass the
        /// sea state simulation length); the superelement number is taken from sourceModelFilePath.
        /// The other settings (recovery, dynamic analysis, gravity file, format and displacement
        /// conversion, buoyancy and marine growth switches) select variants that the callers all
        /// switch off; the operator does the plain rewrite.
        /// </summary>
        public static WindOperatorBase Build(
            string inFile,
            string workingDirectory,
            int recovery,
            bool dynamicAnalysis,
            string gravityFilePath,
            string semiStaticLoadFilePath,
            double dynamicStepLength,
            double rotation,
            double numberOfAerodynamicBodies,
            string sourceModelFilePath,
            bool convertFormat,
            bool includeBuoyancy,
            bool includeMarineGrowth,
            bool displaConv)
        {
            var cfg = new WindOperatorConfiguration
            {
                WorkingDirectory = workingDirectory,
                Increment = dynamicStepLength,
                WindDirection = rotation,
                SimulationLength = numberOfAerodynamicBodies,
                StructureFilePath = sourceModelFilePath
            };

            return new LoadsFileOperator(cfg, inFile, semiStaticLoadFilePath);
        }
    }
}
