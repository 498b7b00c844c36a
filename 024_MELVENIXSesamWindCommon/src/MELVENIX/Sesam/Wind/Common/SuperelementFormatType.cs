namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The format of a superelement or structure file conversion, and the analysis variant it stands for.
    /// </summary>
    public enum SuperelementFormatType
    {
        None,
        Autosim,
        BHawC,
        BHawCSimultaneous,
        Bladed,
        CalmSeaGravity,
        ExcelFile,
        FOSA,
        FawdaNew,
        FixedIACS,
        FixedOWT,
        FixedVHub,
        FlexExactResults,
        FlexMultipleTowersResults,
        FlexOTUResults,
        FloatingOWT,
        Interface,
        Melvenix,
        NormalStaar,
        NormalStaarIndividualNodes,
        Sesam,
        SesamComplete,
        Sestra,
        SpatialConvergence,
        SpectralConvergence,
        Superelement,
        Unknown,
        VTS_FLEX5,
        WindManager,
        XElms,
        newSuperelement,
        newWNewSuperelement
    }
}
