namespace StructureWithResults
{
    /// <summary>
    /// Sea data of a structure, as read from its Wajac input.
    /// </summary>
    public class StructureWithResultsEnvironment
    {
        public double WaterDepth { get; set; }

        public double MudlinieZPositon { get; set; }

        /// <summary>
        /// Density of the sea water.
        /// </summary>
        public double RHO { get; set; }
    }
}
