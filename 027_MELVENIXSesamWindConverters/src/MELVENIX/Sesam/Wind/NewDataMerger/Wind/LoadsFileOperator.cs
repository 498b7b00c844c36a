using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// Rewrites a loads file (L-file) of the working directory for Sestra. Its load cases are a
    /// time series of equal steps over the simulation length; when a step length is given that
    /// differs from the file's, the series is resampled at that step (linear interpolation of the
    /// nodal loads), a single load case is kept as it is. The load cases of a semi-static loads file,
    /// when given and present, follow as the marine growth weight loads, numbered after the last one.
    /// The loads are turned by the rotation about the vertical axis. The result is written as
    /// "(in-file)_Operator_L(n).FEM", n the superelement number of the structure file.
    /// </summary>
    public class LoadsFileOperator : WindOperatorBase
    {
        private static readonly string[] NodalCards = { LoadsFile.Forces, LoadsFile.Displacements, LoadsFile.Accelerations };

        private readonly string inFile;
        private readonly string semiStaticLoadFile;

        /// <summary>
        /// inFile and semiStaticLoadFile are file names in the working directory (".FEM" may be left
        /// out of inFile). The configuration gives the working directory, the structure file, the
        /// step length (Increment), the simulation length and the rotation (WindDirection).
        /// </summary>
        public LoadsFileOperator(WindOperatorConfiguration configuration, string inFile, string semiStaticLoadFile) : base(configuration)
        {
            this.inFile = inFile;
            this.semiStaticLoadFile = semiStaticLoadFile;
        }

        protected override string Merge()
        {
            string inPath = Path.Combine(Configuration.WorkingDirectory, inFile);
            if (!File.Exists(inPath) && File.Exists(inPath + ".FEM"))
            {
                inPath += ".FEM";
            }

            if (!File.Exists(inPath))
            {
                throw new WindDataException("The loads file does not exist: " + inPath);
            }

            List<SifCard> cards = LoadsFile.ReadCards(inPath);
            var otherCards = cards.Where(c => !IsNodal(c)).ToList();
            List<SortedDictionary<int, (string ident, double[] values)>> loadCases = Resample(GroupByLoadCase(cards.Where(IsNodal)));

            FoundMarineGrowthWeightLoads = false;
            if (!string.IsNullOrEmpty(semiStaticLoadFile) && File.Exists(Path.Combine(Configuration.WorkingDirectory, semiStaticLoadFile)))
            {
                var semiStatic = GroupByLoadCase(LoadsFile.ReadCards(Path.Combine(Configuration.WorkingDirectory, semiStaticLoadFile)).Where(IsNodal));
                FoundMarineGrowthWeightLoads = semiStatic.Any(l => l.Count > 0);
                loadCases.AddRange(semiStatic);
            }

            var output = new List<SifCard>(otherCards);
            for (int i = 0; i < loadCases.Count; i++)
            {
                foreach (KeyValuePair<int, (string ident, double[] values)> node in loadCases[i])
                {
                    output.Add(LoadsFile.CreateNodalCard(node.Value.ident, i + 1, node.Key, Rotate(node.Value.values)));
                }
            }

            LastLoadCaseNumber = loadCases.Count;
            string outputFile = FileNames.GetSesamFileName(Path.GetFileNameWithoutExtension(inPath) + "_Operator_", FileSymbol.WindSimulation, StructureNumber);
            LoadsFile.Write(Path.Combine(Configuration.WorkingDirectory, outputFile), output);
            return outputFile;
        }

        private static bool IsNodal(SifCard card)
        {
            return NodalCards.Contains(card.Ident) && card.Length > 6;
        }

        /// <summary>
        /// The nodal values per node, the cards of a node in one load case added up, one dictionary
        /// per load case in the order of the load case numbers.
        /// </summary>
        private static List<SortedDictionary<int, (string ident, double[] values)>> GroupByLoadCase(IEnumerable<SifCard> nodalCards)
        {
            return nodalCards.GroupBy(c => (int)c[0])
                .OrderBy(g => g.Key)
                .Select(g => new SortedDictionary<int, (string ident, double[] values)>(
                    g.GroupBy(c => (int)c[4]).ToDictionary(n => n.Key, n => (n.First().Ident, n.Select(c => c.Data.Skip(6).ToArray())
                        .Aggregate((sum, values) => sum.Zip(values, (x, y) => x + y).ToArray())))))
                .ToList();
        }

        private List<SortedDictionary<int, (string ident, double[] values)>> Resample(List<SortedDictionary<int, (string ident, double[] values)>> series)
        {
            if (series.Count < 2 || Configuration.Increment <= 0 || Configuration.SimulationLength <= 0)
            {
                return series;
            }

            double step = Configuration.SimulationLength / (series.Count - 1);
            if (Math.Abs(step - Configuration.Increment) < 1e-9 * step)
            {
                return series;
            }

            var resampled = new List<SortedDictionary<int, (string ident, double[] values)>>();
            foreach (double time in GetLoadCaseTimes())
            {
                int before = Math.Min((int)Math.Floor(time / step), series.Count - 1);
                int after = Math.Min(before + 1, series.Count - 1);
                double weight = after == before ? 0 : (time - before * step) / step;
                var loadCase = new SortedDictionary<int, (string ident, double[] values)>();
                foreach (int node in series[before].Keys.Union(series[after].Keys))
                {
                    var (ident, valuesBefore) = series[before].TryGetValue(node, out var b) ? b : (series[after][node].ident, null);
                    double[] valuesAfter = series[after].TryGetValue(node, out var a) ? a.values : null;
                    int length = (valuesBefore ?? valuesAfter).Length;
                    loadCase[node] = (ident, Enumerable.Range(0, length)
                        .Select(k => (1 - weight) * (valuesBefore?[k] ?? 0) + weight * (valuesAfter?[k] ?? 0)).ToArray());
                }

                resampled.Add(loadCase);
            }

            return resampled;
        }

        /// <summary>
        /// Turns the x and y components of the forces and of the moments by the rotation about
        /// the vertical axis.
        /// </summary>
        private double[] Rotate(double[] values)
        {
            if (Configuration.WindDirection == 0 || values.Length < 6)
            {
                return values;
            }

            double angle = Transformation.DegreesToRadians(Configuration.WindDirection);
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            double[] rotated = (double[])values.Clone();
            foreach (int x in new[] { 0, 3 })
            {
                rotated[x] = (values[x] * cos) - (values[x + 1] * sin);
                rotated[x + 1] = (values[x] * sin) + (values[x + 1] * cos);
            }

            return rotated;
        }
    }
}
