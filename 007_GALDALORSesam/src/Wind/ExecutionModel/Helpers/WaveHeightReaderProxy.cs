/*
 * Reads a load case's wave heights from its working directory, preferring the post-processing .SER
 * file and falling back to WAJAC.LIS.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.WaveHeights;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers
{
    public static class WaveHeightReaderProxy
    {
        public static List<double> ReadWaveHeights(SesamWindLoadcase lc)
        {
            var waveLoadsPrefix = ExecutionFileHelper.GetWaveLoadsPrefix(lc, forceLegacyPrefix: false);
            var postMachFilePath = Path.Combine(lc.WorkingDirectory, $"{waveLoadsPrefix}{FileSymbol.PostProcessing}.{FileExtension.SER}");
            var wajacFilePath = Path.Combine(lc.WorkingDirectory, "WAJAC.LIS");

            if (File.Exists(postMachFilePath))
            {
                return SerWaveHeightReader.GetListOfWaveHeights(postMachFilePath);
            }
            else if (File.Exists(wajacFilePath))
            {
                // The LIS reader gets the water depth as the project depth plus the combination's
                // depth difference; e.g. 30 and -0.5 give 29.5.
                return LisWaveHeightReader.GetListOfWaveHeights(wajacFilePath, lc.Model.ProjectSettings.Depth + lc.Combination.WaterDepthDifference);
            }
            else
            {
                // If neither file is present, the read ends with a plain Exception.
                throw new Exception($"No WAJAC.LIS or .SER file not found in: {lc.WorkingDirectory}");
            }
        }
    }
}
