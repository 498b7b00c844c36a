namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The format of a superelement or structure file conversion, and the analysis variant it stands for.
    /// The order counts: 016's timing check takes the values up to and including ExcelFile for
    /// plain runs and the later ones for conversion formats.
    /// </summary>
    public enum SuperelementFormatType
    {
        None,
        Autosim,
        FixedVHub,
        Sesam,
        ExcelFile,
        BHawC,
        BHawCSimultaneous,
        Bladed,
        CalmSeaGravity,
        FOSA,
        FawdaNew,
        FixedIACS,
        FixedOWT,
        FlexExactResults,
        FlexMultipleTowersResults,
        FlexOTUResults,
        FloatingOWT,
        Interface,
        Melvenix,
        NormalStaar,
        NormalStaarIndividualNodes,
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
