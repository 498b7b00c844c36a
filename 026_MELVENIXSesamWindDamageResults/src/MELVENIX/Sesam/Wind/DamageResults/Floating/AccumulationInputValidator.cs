using MELVENIX.Sesam.Results.Floating.Core;

namespace MELVENIX.Sesam.Wind.DamageResults.Floating
{
    public static class AccumulationInputValidator
    {
        /// <summary>
        /// A report type must be chosen, and element screening needs the screening model
        /// (capacity) file. Gives false and the reason otherwise.
        /// </summary>
        public static (bool Valid, string Message) Validate(FloatingFlsReportType? reportType, string screeningModelFile)
        {
            if (reportType == null)
            {
                return (false, "No floating fatigue report type is selected.");
            }

            if (reportType == FloatingFlsReportType.ElementScreening && string.IsNullOrWhiteSpace(screeningModelFile))
            {
                return (false, "The element screening report needs a screening model file.");
            }

            return (true, string.Empty);
        }
    }
}
