using System.ComponentModel;

namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// The floating fatigue (FLS) reports of Sesam Core, each read from its own result file in
    /// the load case folder (FloatingHelper.GetSinFileNameForFloatingFlsReport).
    /// </summary>
    public enum FloatingFlsReportType
    {
        [Description("Standard")]
        Standard,

        [Description("Hotspot multi-directional")]
        HotSpotMultiDirectional,

        [Description("Hotspot plate")]
        HotspotPlate,

        [Description("Element screening")]
        ElementScreening
    }
}
