using System;
using System.Collections.Generic;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using MELVENIX.Sesam.Wind.Logger;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.Loads
{
    /// <summary>
    /// Writes the composite S-file "MainS&lt;n&gt;" that puts the load files of a load case together:
    /// SEAS, one LOAD line per load file prefix, TIME (calculation) and CHAOS (wave time) with the
    /// same time axis, and STEQ when starting from static equilibrium.
    /// </summary>
    public static class MainSFileGenerator
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(MainSFileGenerator));

        public static bool CreateCompositeSFile(MainSFileModel model)
        {
            try
            {
                var lines = new List<string>();
                if (!string.IsNullOrEmpty(model.FromDateTime))
                {
                    lines.Add("SEAS    " + model.FromDateTime);
                }

                foreach (string prefix in model.IncludedLoads)
                {
                    lines.Add("LOAD    " + FileNames.GetSesamFileName(prefix, FileSymbol.WindSimulation, model.FemFileNumber));
                }

                if (model.TimeSpecification?.IsEnabled == true)
                {
                    lines.Add(SFileWriter.TimeLine(TimeCommandType.Calculation, model.TimeSpecification));
                    lines.Add(SFileWriter.TimeLine(TimeCommandType.WavesChaos, model.TimeSpecification));
                }

                if (model.UseStaticEquilibrium)
                {
                    lines.Add("STEQ    1");
                }

                string path = FileNames.GetSesamFilePath(model.WorkingDirectory, FilePrefix.Main, FileSymbol.TimeDefinitions, model.FemFileNumber, FileExtension.NoExtention);
                System.IO.File.WriteAllLines(path, lines);
                return true;
            }
            catch (Exception e)
            {
                Log.Error("Failed to write the main S-file", e);
                return false;
            }
        }
    }
}
