/*
 * Reads the days left on the Wind Manager license through EntitlementCheck and returns the number
 * as a string, dropping the other two tuple items.
 */
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Logger;
using System;
using System.Reflection;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

public static class LicenseHelper
{
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    public static string GetLicenseDaysLeft()
    {
        try
        {
            var (_, _, daysLeft) = EntitlementCheck.CheckWindManagerLicense();
            return $"{daysLeft}";
        }
        catch (Exception ex)
        {
            // A failure returns no number: the exception goes to Log.Debug, and the text that call
            // returns is passed through Change.Rot13 and upper-cased.
            return Change.Rot13(Log.Debug(ex)).ToUpperInvariant();
        }
    }
}
