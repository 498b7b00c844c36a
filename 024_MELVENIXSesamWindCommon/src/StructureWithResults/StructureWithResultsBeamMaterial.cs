namespace StructureWithResults
{
    /// <summary>
    /// A beam material of a converted structure.
    /// </summary>
    public class StructureWithResultsBeamMaterial
    {
        public string Name { get; set; }
    }
}
