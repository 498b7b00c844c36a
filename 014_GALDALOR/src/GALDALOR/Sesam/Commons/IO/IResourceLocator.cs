namespace GALDALOR.Sesam.Commons.IO
{
    /// <summary>
    /// Locates SESAM resource files from a .wri-file.
    /// </summary>
    public interface IResourceLocator
    {
        /// <summary>
        /// Locates a resource file.
        /// </summary>
        /// <param name="wri">The .wri-file from which to extract the resource.</param>
        /// <returns>The absolute path of the resource file.</returns>
        string LocateResource(string wri);
    }
}
