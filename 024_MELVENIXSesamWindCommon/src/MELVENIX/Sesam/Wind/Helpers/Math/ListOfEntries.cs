using System.Collections.Generic;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Helpers.Math
{
    /// <summary>
    /// Reads the numbers of a workspace field that may hold one value or a list, e.g. the load
    /// factors of a combination: "1.0" or "1.0;1.35", by the workspace model's own rule.
    /// </summary>
    public static class ListOfEntries
    {
        public static List<double> GetListOfEntriesAsDouble(this string text)
        {
            return ModelFileAccess.GetListOfEntriesAsDouble(text);
        }
    }
}
