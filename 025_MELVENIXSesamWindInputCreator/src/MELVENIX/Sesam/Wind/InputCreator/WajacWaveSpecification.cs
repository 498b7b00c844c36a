using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The default WAJAC.INP templates. Single waves come before CalmSea, bi-directional waves after it.
    /// </summary>
    public enum WajacWaveSpecification
    {
        [Description("Irregular")]
        Irregular,
        [Description("Regular")]
        Regular,
        [Description("Constrained")]
        Constrained,
        [Description("Calm sea")]
        CalmSea,
        [Description("Irregular")]
        BiDirectionalIrregular,
        [Description("Buoyancy")]
        BuoyancyWajacVersion
    }
}
