namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// What a wind operator merges: the wind or interface file, the Wajac loads file it is merged
    /// into and the time axis of the analysis.
    /// </summary>
    public class WindOperatorConfiguration
    {
        /// <summary>
        /// File name of the Wajac loads file (L-file) in the working directory, e.g.
        /// "jacket_withWave_L1.FEM"; empty when Wajac gave no loads.
        /// </summary>
        public string Prefix { get; set; }

        public string WorkingDirectory { get; set; }

        /// <summary>
        /// External number of the interface node the loads of a one-node file are applied to.
        /// </summary>
        public int ExternalNodeId { get; set; }

        /// <summary>
        /// True: the file holds displacements and rotations, written as prescribed displacements.
        /// </summary>
        public bool IsDisplacementControlled { get; set; }

        public string WindDataFile { get; set; }

        public string MarineGrowthDataFile { get; set; }

        /// <summary>
        /// Time between two load cases in seconds.
        /// </summary>
        public double Increment { get; set; }

        /// <summary>
        /// Rotation of the wind data about the vertical axis in degrees.
        /// </summary>
        public double WindDirection { get; set; }

        public double SimulationLength { get; set; }

        public string StructureFilePath { get; set; }

        /// <summary>
        /// True: every node the loads are applied to must have a BNBCD card in the structure file.
        /// </summary>
        public bool CheckBnbcdForInterfacePoints { get; set; }

        /// <summary>
        /// True: the first column of the wind file is the internal node number.
        /// </summary>
        public bool LcNodeIdsInWindFile { get; set; }

        public bool IsFloatingOwt { get; set; }
    }
}
