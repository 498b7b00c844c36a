using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The extension of a Sesam file name.
    /// </summary>
    public enum FileExtension
    {
        // The default: Sesam interface files, e.g. "T1.FEM"
        [Description("FEM")]
        FEM,
        [Description("LOG")]
        Log,
        [Description("")]
        NoExtention,
        [Description("NLH")]
        NonLinearHydroDynamicLoadFile,
        [Description("SER")]
        SER,
        [Description("SIN")]
        SIN,
        // The S-file; Sesam reads the extension without regard to case
        [Description("FEM")]
        SMallCaps,
        [Description("PLT")]
        SecondaryPlot,
        [Description("SIF")]
        Sif,
        [Description("SIN")]
        Sin,
        [Description("XML")]
        XML
    }
}
