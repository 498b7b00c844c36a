namespace StructureWithResults
{
    /// <summary>
    /// A structure with the data of its surroundings, for conversions to other programs.
    /// </summary>
    public class StructureWithResults
    {
        public StructureWithResultsEnvironment Environment { get; set; }
    }
}
