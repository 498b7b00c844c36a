namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The prefix of a Sesam file name; the default has no prefix.
    /// </summary>
    public enum FilePrefix
    {
        None,
        AG,
        M,
        Main,
        QA,
        QS,
        StructureFileNameWithWaveLoad
    }
}
