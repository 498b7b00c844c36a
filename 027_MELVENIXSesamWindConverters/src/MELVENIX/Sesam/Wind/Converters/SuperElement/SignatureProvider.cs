using System;
using System.Globalization;

namespace MELVENIX.Sesam.Wind.Converters.SuperElement
{
    /// <summary>
    /// The signature written at the top of a converted superelement file: the software that wrote
    /// it and when.
    /// </summary>
    public class SignatureProvider
    {
        public string SoftwareNameAndVersion { get; set; }

        public DateTime ConversionDateTime { get; set; }

        public IFormatProvider ConversionDateTimeFormat { get; set; } = CultureInfo.InvariantCulture;

        /// <summary>
        /// "Example Software 1.0, converted 12/13/2026 10:00:00".
        /// </summary>
        public string GetSignature()
        {
            return $"{SoftwareNameAndVersion}, converted {ConversionDateTime.ToString(ConversionDateTimeFormat)}";
        }
    }
}
