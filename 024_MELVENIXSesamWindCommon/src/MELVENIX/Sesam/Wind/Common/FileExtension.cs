namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The extension of a Sesam file name.
    /// </summary>
    public enum FileExtension
    {
        Log,
        NoExtention,
        NonLinearHydroDynamicLoadFile,
        SER,
        SIN,
        SMallCaps,
        SecondaryPlot,
        Sif,
        Sin,
        XML
    }
}
