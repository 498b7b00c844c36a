namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// The unit response database of a floating precompute run (ResponseDatabase.json). When the
    /// responses were computed in a coordinate system other than the global one, the file holds the
    /// transformation between the two.
    /// </summary>
    public class ResponseDatabase
    {
        public Transformation3D? CoordinateSystemTransformation { get; set; }
    }
}
