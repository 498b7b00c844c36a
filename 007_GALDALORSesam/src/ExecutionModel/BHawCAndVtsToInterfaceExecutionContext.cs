/*
 * Carries the input file path, a manual-input flag and six integer values named for force and
 * moment axes, on top of the shared settings inherited from SesamWindExecutableContext.
 */
using MELVENIX.Sesam.Wind.Common;
using OBBEBEX.One.TaskExecution.ExecutionModel;

namespace GALDALOR.Sesam.ExecutionModel
{
    public class BHawCAndVtsToInterfaceExecutionContext : SesamWindExecutableContext
    {
        public string FileToConvert { get; set; }

        public bool ManualChannelInput { get; set; }

        /// <summary>
        /// These six integers are plain settable values with no range checks, so any value not
        /// assigned stays 0.
        /// </summary>
        public int UserDefinedFx { get; set; }

        public int UserDefinedFy { get; set; }

        public int UserDefinedFz { get; set; }

        public int UserDefinedMx { get; set; }

        public int UserDefinedMy { get; set; }

        public int UserDefinedMz { get; set; }
    }
}
