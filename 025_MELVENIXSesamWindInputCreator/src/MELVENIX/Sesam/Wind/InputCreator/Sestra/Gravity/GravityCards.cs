using System.Collections.Generic;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity
{
    /// <summary>
    /// The gravity load as a SIF card: BGRAV load case, 0, 0, then the acceleration in x, y and z.
    /// </summary>
    internal static class GravityCards
    {
        internal static IEnumerable<string> Bgrav(int loadCase, double gravityZ)
        {
            string zero = ConvertDoubleToString.ToFitInSinFormat(0.0);
            yield return "BGRAV    " + ConvertDoubleToString.ToFitInSinFormat(loadCase) + " " + zero + " " + zero + " " + zero;
            yield return "         " + zero + " " + ConvertDoubleToString.ToFitInSinFormat(gravityZ);
        }
    }
}
