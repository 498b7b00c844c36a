using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The symbol letter part of a Sesam file name, between the prefix and the file number.
    /// </summary>
    public enum FileSymbol
    {
        // Framework results
        [Description("F")]
        F,
        // Joins a prefix and a superelement number into the L-file name, e.g. "prefix_L1"
        [Description("L")]
        FileNamePrefixConcatSuperElement,
        [Description("L")]
        HydrodynamicWaveLoadsDataFile,
        [Description("LOAD")]
        LOad,
        // The S-file of a Sestra run
        [Description("S")]
        ModelData,
        PostProcessing,
        [Description("R")]
        R,
        // The Sestra results file, e.g. "prefixR1.SIN"
        [Description("R")]
        S,
        [Description(";")]
        SEMICOLON,
        [Description("S")]
        SFile,
        [Description("SESTRA")]
        SestraOut,
        // The Wajac S-file of the structure
        [Description("S")]
        StructureToBeConvertedToSuperelement,
        // The S-file holding the time definitions
        [Description("S")]
        TimeDefinitions,
        // Wajac output: loads (L) and S-file (S); the permanent (buoyancy) wave loads add a B
        [Description("L")]
        WajacLFrom,
        [Description("BL")]
        WajacLFromWithPermanentWaveLoad,
        [Description("S")]
        WajacSFrom,
        [Description("BS")]
        WajacSFromWithPermanentWaveLoad,
        [Description("S")]
        WaveSimulation,
        [Description("L")]
        Wave_loads_for_each_load_case,
        [Description("L")]
        WindSimulation,
        [Description("S")]
        s
    }
}
