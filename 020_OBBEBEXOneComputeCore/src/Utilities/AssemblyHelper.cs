/*
 * Reflection helpers for assemblies: loading the assemblies one references, and formatting its
 * version.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace OBBEBEX.One.Compute.Core.Utilities
{
    public static class AssemblyHelper
    {
        public static IEnumerable<Assembly> GetReferences(this Assembly assembly)
        {
            // Select is lazy, so each Assembly.Load runs only as the result is enumerated.
            return assembly.GetReferencedAssemblies().Select(Assembly.Load);
        }

        public static string GetVersionString(this Assembly a)
        {
            return GetVersionString(a, "{0}.{1}.{2}");
        }

        private static string GetVersionString(this Assembly a, string formatString)
        {
            if (a == null)
            {
                return null;
            }

            var v = a.GetName().Version;

            return string.Format(CultureInfo.InvariantCulture, formatString, v.Major, v.Minor, v.Build, v.Revision);
        }
    }
}
