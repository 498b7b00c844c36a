namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The names of the workspace file's own properties, read by name from the file.
    /// </summary>
    public class Workspace
    {
        public string Version { get; set; }
    }
}
