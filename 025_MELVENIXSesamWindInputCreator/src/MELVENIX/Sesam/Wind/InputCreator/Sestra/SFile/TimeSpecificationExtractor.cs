using System.IO;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// Reads the time axis "start step end" of one time command of an S-file: TIME for the calculation,
    /// EQDS for the equation solver output, WAVE for the Wajac wave time steps and CHAOS for the wave
    /// time of a composite S-file.
    /// </summary>
    public static class TimeSpecificationExtractor
    {
        public static TimeSpecification ExtractTimeSpecification(string sFilePath, TimeCommandType commandType)
        {
            if (!System.IO.File.Exists(sFilePath))
            {
                throw new FileNotFoundException("S-file not found", sFilePath);
            }

            string command = CommandName(commandType);
            string content = SFileReader.ReadCommandContent(sFilePath, command);
            if (content == null)
            {
                throw new InvalidDataException($"The S-file {sFilePath} has no {command} command.");
            }

            double[] values = SFileReader.ReadNumbers(content);
            if (values.Length < 3)
            {
                throw new InvalidDataException($"The {command} command of {sFilePath} must give start, step and end: '{content}'.");
            }

            return TimeSpecification.Create(values[0], values[1], values[2]);
        }

        internal static string CommandName(TimeCommandType commandType)
        {
            return commandType switch
            {
                TimeCommandType.EqdsCmd => "EQDS",
                TimeCommandType.WajacWaves => "WAVE",
                TimeCommandType.WavesChaos => "CHAOS",
                _ => "TIME"
            };
        }
    }
}
