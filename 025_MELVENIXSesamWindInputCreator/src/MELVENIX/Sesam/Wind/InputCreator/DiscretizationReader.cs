using System.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// Reads the time axis Wajac wrote to its S-file (WAVE command, else TIME): 0 to 600 s with step
    /// 0.5 gives the load cases 1 to 1201.
    /// </summary>
    public static class DiscretizationReader
    {
        public static Discretization Read(string sFilePath)
        {
            TimeCommandType command = SFileReader.ReadCommandContent(sFilePath, TimeSpecificationExtractor.CommandName(TimeCommandType.WajacWaves)) != null
                ? TimeCommandType.WajacWaves
                : TimeCommandType.Calculation;
            TimeSpecification time = TimeSpecificationExtractor.ExtractTimeSpecification(sFilePath, command);
            int count = time.Steps.Length;
            if (count == 0)
            {
                throw new InvalidDataException($"The time axis of {sFilePath} has no steps.");
            }

            return new Discretization { Index = (1, count), StartTime = time.Start, TimeStep = time.Step };
        }
    }
}
