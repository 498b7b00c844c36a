using System.Globalization;

namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// Names of the floating fatigue result files that Sesam Core writes into each load case
    /// folder, one per report type and superelement, e.g. "FLS_HotspotPlate_R1.SIN".
    ///
    /// Plain form read here (FloatingResultsProvider): text, one result a line, fields separated
    /// by white space, numbers with a decimal point; empty lines and lines that start with '#'
    /// are skipped:
    ///     CheckpointId ElementId PlateSide DamageType Damage
    ///     1203         45        Top       Axial      3.2E-07
    /// PlateSide is a FatigueCheckPointSide name (None for beams), DamageType a DamageType name,
    /// Damage the damage of the fatigue window of the simulation.
    /// </summary>
    public static class FloatingHelper
    {
        public static string GetSinFileNameForFloatingFlsReport(FloatingFlsReportType reportType, int superelementNumber)
        {
            string name = reportType switch
            {
                FloatingFlsReportType.HotSpotMultiDirectional => "HotspotMultiDirectional",
                FloatingFlsReportType.HotspotPlate => "HotspotPlate",
                FloatingFlsReportType.ElementScreening => "ElementScreening",
                _ => "Standard"
            };

            return $"FLS_{name}_R{superelementNumber.ToString(CultureInfo.InvariantCulture)}.SIN";
        }
    }
}
