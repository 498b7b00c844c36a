namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// A load case.
    /// </summary>
    public class LoadCase
    {
        /// <summary>
        /// Gets or sets the load case number.
        /// </summary>
        public int LoadCaseNumber { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
    }
}
