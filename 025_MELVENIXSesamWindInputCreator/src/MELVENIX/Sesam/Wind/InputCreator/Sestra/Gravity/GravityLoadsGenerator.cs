/*
 * Builds a separate gravity load case for Sestra from a GravityFileModel. It writes the L-file
 * with a BGRAV card for load case 1 and an IEND card. It then writes an S-file whose time range
 * runs from FirstTimeStep to LastTimeStep, using the step and the LOHI line of the source wave
 * S-file when that file exists. Any exception is logged and turned into a false result.
 */
using System;
using System.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using MELVENIX.Sesam.Wind.Logger;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity
{
    /// <summary>
    /// Writes the gravity loads as their own L-file (one BGRAV card) and S-file (the LOHI line of the
    /// wave S-file and a TIME command from the first to the last time step, with the step of the wave S-file).
    /// </summary>
    public static class GravityLoadsGenerator
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(GravityLoadsGenerator));

        public static bool AddFilesForGravity(GravityFileModel model)
        {
            try
            {
                System.IO.File.WriteAllLines(model.LFileOutputPath, GravityCards.Bgrav(1, model.GravityZ));
                FileModification.AppendIendCardToEndOfFile(model.LFileOutputPath);

                // Without a usable step from the source, the whole range is one step: 0 to 600
                // gives a step of 600.
                double step = model.LastTimeStep - model.FirstTimeStep;
                if (System.IO.File.Exists(model.SourceSFilePath))
                {
                    // The calculation TIME command is tried first, and the Wajac wave command is
                    // the fallback.
                    string time = SFileReader.ReadCommandContent(model.SourceSFilePath, TimeSpecificationExtractor.CommandName(TimeCommandType.Calculation))
                                  ?? SFileReader.ReadCommandContent(model.SourceSFilePath, TimeSpecificationExtractor.CommandName(TimeCommandType.WajacWaves));
                    double[] values = SFileReader.ReadNumbers(time);
                    // The second number of the command is taken as the step. With fewer than two
                    // numbers, or a step of zero or less, the fallback step stays.
                    if (values.Length >= 2 && values[1] > 0)
                    {
                        step = values[1];
                    }
                }

                SFileWriter.WriteSFile(model.SFileOutputPath, new SFileModel
                {
                    LohiCommandContent = System.IO.File.Exists(model.SourceSFilePath)
                        ? ("LOHI    " + SFileReader.ReadCommandContent(model.SourceSFilePath, "LOHI")).TrimEnd()
                        : null,
                    TimeSpecification = TimeSpecification.Create(model.FirstTimeStep, step, model.LastTimeStep),
                    LoadsSpecification = new LoadsSpecification(1.0)
                });
                return true;
            }
            catch (Exception e)
            {
                // Files written before the failure, such as the L-file, are left in place.
                Log.Error("Failed to write the gravity load files", e);
                return false;
            }
        }
    }
}
