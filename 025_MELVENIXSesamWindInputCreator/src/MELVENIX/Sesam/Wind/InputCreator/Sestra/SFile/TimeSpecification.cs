using System;
using System.Collections.Generic;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// A time axis start, step, end as the time commands of an S-file give it; a disabled one writes no time command.
    /// </summary>
    public class TimeSpecification
    {
        private TimeSpecification(bool isEnabled, double start, double step, double end)
        {
            IsEnabled = isEnabled;
            Start = start;
            Step = step;
            End = end;
        }

        public bool IsEnabled { get; }
        public double Start { get; }
        public double Step { get; }
        public double End { get; }

        /// <summary>
        /// The points in time from start to end, both included: 0, 0.5, 10 gives 21 steps. Empty when disabled.
        /// </summary>
        public double[] Steps
        {
            get
            {
                if (!IsEnabled || Step <= 0 || End < Start)
                {
                    return Array.Empty<double>();
                }

                int count = (int)Math.Round((End - Start) / Step) + 1;
                var steps = new List<double>(count);
                for (int i = 0; i < count; i++)
                {
                    steps.Add(Start + i * Step);
                }

                return steps.ToArray();
            }
        }

        public static TimeSpecification Create(double start, double step, double end)
        {
            return new TimeSpecification(true, start, step, end);
        }

        public static TimeSpecification CreateDisabled()
        {
            return new TimeSpecification(false, 0, 0, 0);
        }
    }
}
