/*
 * Derives file prefixes and the superelement number for a load case from its structure file name
 * and Sestra input file name. It also builds the signature stamped on superelement conversions.
 */
using System;
using System.IO;
using MELVENIX.Sesam.Wind.Converters.SuperElement;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers
{
    public static class TasksHelper
    {
        public static (string sesamPrefix, string sestraPrefix, int superElementNo) GetPrefixesAndSuperelementNumber(SesamWindLoadcase lc)
        {
            var result = FileNames.GetStructureFilePrefixAndNumber(Path.GetFileName(lc.StructureFilePath));
            var sestraPrefix = FileNames.GetSestraFilePrefix(lc.SestraInputFile);

            return (result.prefix, sestraPrefix, result.number);
        }
        public static SestraInputPrefixesModel GetNewSestraInputPrefixes(SesamWindLoadcase lc)
        {
            var prefix = FileNames.GetStructureFilePrefixAndNumber(Path.GetFileName(lc.StructureFilePath)).prefix;

            // The structure file prefix is passed for both prefix arguments.
            return SestraInputPrefixesFactory.CreatePrefixes(prefix, prefix, lc.UseMultipleLoadsFiles);
        }
        public static SignatureProvider GetSuperelementConversionSignature()
        {
            // The version comes from the entry assembly, so it is empty when there is none. The
            // time is local, and the invariant culture is used for formatting.
            var signature = new SignatureProvider
            {
                SoftwareNameAndVersion = $"Example Software - Sesam Wind Manager {System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version}",
                ConversionDateTime = DateTime.Now,
                ConversionDateTimeFormat = System.Globalization.CultureInfo.InvariantCulture,
            };

            return signature;
        }
    }
}
