/*
 * Wraps the XmlSerialization helper for the workspace setup so that any exception comes back as a
 * message instead of being thrown. The message names the file and uses the inner exception's
 * message when there is one, otherwise the exception's own.
 */
using System;
using MELVENIX.Sesam.Wind.Helpers.Core;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.Model
{
    /// <summary>
    /// Reads and writes the workspace (setup) file.
    /// </summary>
    public static class ModelFile
    {
        /// <summary>
        /// The setup, or null with the reason when the file cannot be read.
        /// </summary>
        public static (SesamWindExtensionSetUp setup, string errorMessage) DeserializeSetupFile(string setupFile)
        {
            try
            {
                // On success the message is string.Empty.
                return (XmlSerialization<SesamWindExtensionSetUp>.Deserialize(setupFile), string.Empty);
            }
            catch (Exception e)
            {
                return (null, $"Could not read the workspace file '{setupFile}': {e.InnerException?.Message ?? e.Message}");
            }
        }

        /// <summary>
        /// Mirrors DeserializeSetupFile: false with the reason on any exception, true with an empty
        /// message otherwise.
        /// </summary>
        public static (bool success, string message) SerializeSetupFile(string setupFile, SesamWindExtensionSetUp setup)
        {
            try
            {
                XmlSerialization<SesamWindExtensionSetUp>.Serialize(setup, setupFile);
                return (true, string.Empty);
            }
            catch (Exception e)
            {
                return (false, $"Could not write the workspace file '{setupFile}': {e.InnerException?.Message ?? e.Message}");
            }
        }
    }
}
