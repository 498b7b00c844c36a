/*
 * Lines are written in a fixed order, LOHI then TIME then LFAC, each only when its part of the
 * model is set, and any existing file is overwritten. TimeLine and Number are shared with
 * SFileHelper and MainSFileGenerator, so TIME, CHAOS, RAMP and LFAC values in every S-file are
 * formatted the same way.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// Writes an S-file: the LOHI line, the TIME command (left out when disabled) and the LFAC command.
    /// </summary>
    public static class SFileWriter
    {
        public static void WriteSFile(string sFilePath, SFileModel model)
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(model.LohiCommandContent))
            {
                lines.Add(model.LohiCommandContent);
            }

            if (model.TimeSpecification?.IsEnabled == true)
            {
                lines.Add(TimeLine(TimeCommandType.Calculation, model.TimeSpecification));
            }

            if (model.LoadsSpecification != null)
            {
                lines.Add("LFAC    " + Number(model.LoadsSpecification.LoadFactor));
            }

            string folder = Path.GetDirectoryName(sFilePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            System.IO.File.WriteAllLines(sFilePath, lines);
        }

        internal static string TimeLine(TimeCommandType commandType, TimeSpecification time)
        {
            // The command name is padded to 8 columns, followed by start, step and end;
            // Calculation with 0, 0.5, 10 gives "TIME    0 0.5 10".
            return $"{TimeSpecificationExtractor.CommandName(commandType),-8}{Number(time.Start)} {Number(time.Step)} {Number(time.End)}";
        }

        internal static string Number(double value)
        {
            // The round-trip format with invariant culture keeps a decimal point and enough digits
            // to parse the same double back.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
