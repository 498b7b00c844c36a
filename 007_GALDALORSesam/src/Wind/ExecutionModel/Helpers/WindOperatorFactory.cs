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
    }
}
