using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The prefix of a Sesam file name; the default is the gravity loads prefix.
    /// </summary>
    public enum FilePrefix
    {
        [Description("AG")]
        AG,
        [Description("")]
        None,
        [Description("M")]
        M,
        [Description("Main")]
        Main,
        [Description("QA")]
        QA,
        [Description("QS")]
        QS,
        // The fixed prefix of the wave loads files when multiple loads files are used
        [Description("WaveLoads_")]
        StructureFileNameWithWaveLoad
    }
}
