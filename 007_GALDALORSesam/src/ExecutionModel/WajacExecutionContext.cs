/*
 * Adds wave-load settings to the shared context: a load case number, spectrum, simulation length,
 * smallest wave period, time step, depth, below-mud value and a WajacWaveType.
 */
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;

namespace GALDALOR.Sesam.ExecutionModel
{
    public class WajacExecutionContext : SesamWindExecutableContext
    {
        public int WaveLoadCaseNumber { get; set; }

        public double WaveSpectrumType { get; set; }

        public double SeastateSimlength { get; set; }

        public double SmallestWavePeriod { get; set; }

        public double TimeStep { get; set; }

        public double Depth { get; set; }

        public double BelowMud { get; set; }

        /// <summary>
        /// When not assigned, this holds the enum's zero value.
        /// </summary>
        public WajacWaveType WaveType { get; set; }
    }
}
