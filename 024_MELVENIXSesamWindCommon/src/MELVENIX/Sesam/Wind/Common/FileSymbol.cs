namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The symbol letter part of a Sesam file name, between the prefix and the file number.
    /// </summary>
    public enum FileSymbol
    {
        F,
        FileNamePrefixConcatSuperElement,
        HydrodynamicWaveLoadsDataFile,
        LOad,
        ModelData,
        PostProcessing,
        R,
        S,
        SEMICOLON,
        SFile,
        SestraOut,
        StructureToBeConvertedToSuperelement,
        TimeDefinitions,
        WajacLFrom,
        WajacLFromWithPermanentWaveLoad,
        WajacSFrom,
        WajacSFromWithPermanentWaveLoad,
        WaveSimulation,
        Wave_loads_for_each_load_case,
        WindSimulation,
        s
    }
}
