using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The prefix of a Sesam file name; the default has no prefix.
    /// </summary>
    public enum FilePrefix
    {
        [Description("")]
        None,
        [Description("AG")]
        AG,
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
