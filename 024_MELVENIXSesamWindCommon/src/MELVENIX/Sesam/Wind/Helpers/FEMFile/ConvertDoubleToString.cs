using System.Globalization;

namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    public static class ConvertDoubleToString
    {
        /// <summary>
        /// The value as 15 characters, a sign place and 0.00000000E+00: with the blank before
        /// each value a line fills the 16-column fields of a SIN/FEM card, e.g. " 6.00000000E+00".
        /// </summary>
        public static string ToFitInSinFormat(double value)
        {
            return value.ToString("0.00000000E+00", CultureInfo.InvariantCulture).PadLeft(15);
        }
    }
}
