using System.Collections.Generic;

namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    /// <summary>
    /// What making an upload package gave: the files to upload and the messages to show the user.
    /// </summary>
    public class FileCreationResult
    {
        public List<string> Messages { get; } = new List<string>();

        public List<string> FilesToUpload { get; } = new List<string>();

        public bool IsSuccess { get; set; }
    }
}
