/*
 * Builds the prefix set whose three values SestraInputFile.CreateInputFile writes into
 * #STRUCTUREPREFIX#, #LOADPREFIX# and #RESULTPREFIX#. One overload copies the three given
 * prefixes. The other derives the loads prefix and returns the model subtype, which also records
 * whether several load files are used.
 */
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Extensions;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile
{
    public static class SestraInputPrefixesFactory
    {
        public static SestraInputPrefixes CreatePrefixes(string structurePrefix, string loadsPrefix, string resultsPrefix)
        {
            return new SestraInputPrefixes { StructurePrefix = structurePrefix, LoadsPrefix = loadsPrefix, ResultsPrefix = resultsPrefix };
        }

        /// <summary>
        /// With multiple load files the loads are read through the main S-file (prefix "Main").
        /// </summary>
        public static SestraInputPrefixesModel CreatePrefixes(string structurePrefix, string resultsPrefix, bool useMultipleLoadFiles)
        {
            // Without multiple load files, the loads prefix is set equal to the results prefix.
            return new SestraInputPrefixesModel
            {
                StructurePrefix = structurePrefix,
                LoadsPrefix = useMultipleLoadFiles ? FilePrefix.Main.GetDescription() : resultsPrefix,
                ResultsPrefix = resultsPrefix,
                UseMultipleLoadFiles = useMultipleLoadFiles
            };
        }
    }
}
