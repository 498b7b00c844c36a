/*
 * Both formats read the reduced load vectors from the Sestra print file and match one vector to
 * each time step in load case order. They write them after the retained node header of
 * SuperElementDataFile. The Siemens format writes the given time steps as they are. The VTS/Flex5
 * format resamples loads and wave heights linearly onto an evenly spaced time axis, and adds sea
 * state lines and, on request, the damping matrix. Both paths end in WriteLoads, so the load table
 * has the same layout in both files.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Converters.SuperElement.Helpers;

namespace MELVENIX.Sesam.Wind.Converters.SuperElement
{
    /// <summary>
    /// Writes the wave loads Sestra reduced to the retained degrees of freedom of a superelement as
    /// a time series for a turbine tool: per time step the time, the wave elevation and the load
    /// vector (load case k belongs to time step k).
    /// </summary>
    public class SuperelementWaveLoadDataFile
    {
        /// <summary>
        /// Reads the load vectors, and for VTS/Flex5 with damping the damping matrix, from the
        /// Sestra print file.
        /// </summary>
        private readonly MfileHelper mfileHelper;

        public SuperelementWaveLoadDataFile(MfileHelper mfileHelper)
        {
            this.mfileHelper = mfileHelper;
        }

        /// <summary>
        /// Siemens format (BHawC and the other non-VTS formats): one line per time step of
        /// <paramref name="steps"/>.
        /// </summary>
        public void ConvertToSiemensFormat(string sFile, string sescan, List<double> waveHeights, string outputFile, string format, IEnumerable<double> steps, string rootPrefix,
                                           SignatureProvider signature)
        {
            // Listed once because its count sizes ReadLoads, and WriteLoads indexes the times by
            // position.
            List<double> times = steps.ToList();
            // Throws when the print file holds fewer load vectors than there are time steps;
            // surplus vectors are dropped.
            List<double[]> loads = ReadLoads(sescan, times.Count);
            using (var writer = new StreamWriter(outputFile))
            {
                SuperElementDataFile.WriteHeader(writer, sFile, format, rootPrefix, signature);
                WriteLoads(writer, times, waveHeights, loads);
            }
        }

        /// <summary>
        /// VTS/Flex5 format: the sea state in the header, then the loads resampled (linearly) at
        /// <paramref name="outputTimeStep"/> from 0 to <paramref name="simulationLength"/>.
        /// </summary>
        public void ConvertToVtsFlex5Format(string sFile, string sescan, List<double> waveHeights, string outputFile, double mainWaveDirection, double outputTimeStep,
                                            double simulationLength, IEnumerable<double> steps, string waveType, double interfacePointHeight, double depth,
                                            double waterDepthDifference, double waveHeight, double zeroCrossingPeriod, bool calculateDamping, SignatureProvider signature)
        {
            List<double> times = steps.ToList();
            List<double[]> loads = ReadLoads(sescan, times.Count);
            // Wave heights are padded with 0 or cut to exactly one per input time step, so the
            // interpolation below finds a height for every time.
            List<double> heights = Enumerable.Range(0, times.Count).Select(i => i < waveHeights.Count ? waveHeights[i] : 0.0).ToList();
            // Example: a simulation length of 600 s at 0.1 s gives 6001 output times 0, 0.1, ...,
            // 600; the +1 keeps both end points.
            int outputSteps = (int)System.Math.Round(simulationLength / outputTimeStep) + 1;
            var outputTimes = Enumerable.Range(0, outputSteps).Select(i => i * outputTimeStep).ToList();
            var outputLoads = outputTimes.Select(t => Interpolate(times, loads, t)).ToList();
            // Each height is wrapped as a one-element vector so the same interpolation serves
            // heights and loads.
            var outputHeights = outputTimes.Select(t => Interpolate(times, heights.Select(h => new[] { h }).ToList(), t)[0]).ToList();

            using (var writer = new StreamWriter(outputFile))
            {
                SuperElementDataFile.WriteHeader(writer, sFile, "VTS_FLEX5", Path.GetFileNameWithoutExtension(sFile), signature);
                string Number(double value) => value.ToString(CultureInfo.InvariantCulture);
                writer.WriteLine("WAVE TYPE " + waveType);
                writer.WriteLine("MAIN WAVE DIRECTION " + Number(mainWaveDirection));
                writer.WriteLine("INTERFACE POINT HEIGHT " + Number(interfacePointHeight));
                writer.WriteLine("WATER DEPTH " + Number(depth + waterDepthDifference));
                writer.WriteLine("WAVE HEIGHT " + Number(waveHeight));
                writer.WriteLine("ZERO CROSSING PERIOD " + Number(zeroCrossingPeriod));
                // In this format the damping matrix is the only matrix written; stiffness and mass
                // are not.
                if (calculateDamping)
                {
                    double[,] damping = mfileHelper.ReadMatrix(sescan, MfileHelper.Damping) ?? throw new InvalidDataException("No damping matrix in " + sescan);
                    mfileHelper.WriteMatrix(writer, MfileHelper.Damping, damping);
                }

                WriteLoads(writer, outputTimes, outputHeights, outputLoads);
            }
        }

        private List<double[]> ReadLoads(string sescan, int numberOfSteps)
        {
            // The sorted dictionary yields the vectors in ascending load case number, which is the
            // order matched to the time steps.
            SortedDictionary<int, double[]> vectors = mfileHelper.ReadLoadVectors(sescan);
            if (vectors.Count < numberOfSteps)
            {
                throw new InvalidDataException($"{Path.GetFileName(sescan)} holds {vectors.Count} load vectors, {numberOfSteps} time steps need one each.");
            }

            return vectors.Values.Take(numberOfSteps).ToList();
        }

        private static void WriteLoads(TextWriter writer, List<double> times, List<double> waveHeights, List<double[]> loads)
        {
            // The count line gives the number of time steps and the length of one load vector, or
            // 0 when there are no loads.
            writer.WriteLine($"WAVE LOADS {times.Count.ToString(CultureInfo.InvariantCulture)} {(loads.Count > 0 ? loads[0].Length : 0).ToString(CultureInfo.InvariantCulture)}");
            for (int i = 0; i < times.Count; i++)
            {
                // A missing wave height is written as 0; loads needs one entry per time, which
                // both callers supply.
                double height = i < waveHeights.Count ? waveHeights[i] : 0.0;
                writer.WriteLine(MfileHelper.FormatNumbers(new[] { times[i], height }.Concat(loads[i])));
            }
        }

        /// <summary>
        /// Linear interpolation over ascending times. Example: times 0, 0.5, 1.0 and time 0.7 give
        /// upper 2 and weight (0.7 - 0.5) / 0.5 = 0.4, so each component is v1 + 0.4 * (v2 - v1).
        /// </summary>
        private static double[] Interpolate(List<double> times, List<double[]> values, double time)
        {
            int upper = times.FindIndex(t => t >= time);
            // Past the last time the last values are held.
            if (upper < 0)
            {
                return values[values.Count - 1];
            }

            // At or before the first time, or on an exact time, the stored array itself is
            // returned rather than a copy.
            if (upper == 0 || times[upper] == time)
            {
                return values[upper];
            }

            double weight = (time - times[upper - 1]) / (times[upper] - times[upper - 1]);
            return values[upper - 1].Select((v, i) => v + (weight * (values[upper][i] - v))).ToArray();
        }
    }
}
