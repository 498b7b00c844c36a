using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Seismic
{
    /// <summary>
    /// What a seismic operator adds to the loads of a load case: the seismic acceleration and
    /// displacement files, the nodes they apply to and the time axis of the analysis.
    /// </summary>
    public class SeismicDataConfiguration
    {
        public string LoadCaseProjectDirectory { get; set; }

        public string LoadCaseWorkingDirectory { get; set; }

        /// <summary>
        /// Accelerations file (.quakeAcc); null when none is given.
        /// </summary>
        public string SeismicAccelerationDataFile { get; set; }

        /// <summary>
        /// Displacements file (.quakeDisp); null when none is given.
        /// </summary>
        public string SeismicDisplacementDataFile { get; set; }

        /// <summary>
        /// Internal numbers of the nodes with prescribed boundary conditions.
        /// </summary>
        public List<int> InternalNodeNumbersToApplySeismicLoadsTo { get; set; }

        /// <summary>
        /// Time between two load cases in seconds.
        /// </summary>
        public double Increment { get; set; }

        public double SimulationLength { get; set; }

        /// <summary>
        /// The loads file the seismic data is added to (single loads file mode).
        /// </summary>
        public string LFileToUpdate { get; set; }

        public int WindMergeInternalNumberOfNodeWhereWindForcesShallBeApplied { get; set; }

        public string WindMergeFilePrefix { get; set; }

        public int WindMergeFemFileNumber { get; set; }

        public string StructureFilePath { get; set; }

        public bool NodeIdsInWindFile { get; set; }

        /// <summary>
        /// True: the first column of the seismic files is the internal node number.
        /// </summary>
        public bool NodeIdsInSeismicFile { get; set; }

        /// <summary>
        /// True: the first column of the seismic files is a z level; a node takes the data of the
        /// z level nearest to it.
        /// </summary>
        public bool ZLevelsInInSeismicFile { get; set; }

        public bool IsSuperelementConversion { get; set; }

        public string WajacResultsPrefix { get; set; }
    }
}
