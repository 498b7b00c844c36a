using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// Reads the wind or interface file of the configuration and writes its loads (or prescribed
    /// displacements) as nodal cards into a loads file that Sestra reads. Load case k is the time
    /// (k - 1) * Increment.
    /// </summary>
    public abstract class WindOperatorBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(WindOperatorBase));

        protected WindOperatorBase(WindOperatorConfiguration configuration)
        {
            Configuration = configuration;
        }

        protected WindOperatorConfiguration Configuration { get; }

        /// <summary>
        /// True when the merge added marine growth weight loads (set by Execute).
        /// </summary>
        public bool FoundMarineGrowthWeightLoads { get; protected set; }

        /// <summary>
        /// The highest load case number of the loads file the merge wrote (set by Execute).
        /// </summary>
        public int LastLoadCaseNumber { get; protected set; }

        /// <summary>
        /// Runs the merge. Failures do not throw: success is false and errorInfo tells why.
        /// sestraInputFile is the file name (no folder) of the loads file Sestra shall read.
        /// </summary>
        public (bool success, string sestraInputFile, string errorInfo) Execute()
        {
            try
            {
                return (true, Merge(), null);
            }
            catch (WindDataException e)
            {
                Log.Error(e.Message);
                return (false, null, e.Message);
            }
            catch (IOException e)
            {
                Log.Error(e.Message);
                return (false, null, e.Message);
            }
        }

        /// <summary>
        /// Writes the loads file and returns its file name.
        /// </summary>
        protected abstract string Merge();

        /// <summary>
        /// The card that carries the data of the file.
        /// </summary>
        protected string CardIdent => Configuration.IsDisplacementControlled ? LoadsFile.Displacements : LoadsFile.Forces;

        protected string StructureFileName => Path.GetFileName(Configuration.StructureFilePath);

        /// <summary>
        /// Superelement number of the structure file, 1 when its name has none.
        /// </summary>
        protected int StructureNumber => Math.Max(FileNames.GetSuperelementNumberFromStructureFileName(StructureFileName), 1);

        /// <summary>
        /// The rows of the wind file per internal node number, rotated by the wind direction.
        /// </summary>
        protected Dictionary<int, List<double[]>> ReadWindData()
        {
            int interfaceNode = 0;
            if (!Configuration.LcNodeIdsInWindFile)
            {
                interfaceNode = Nodes.GetInternalNodeNumberBasedOnExternalNodeNumber(Configuration.StructureFilePath, Configuration.ExternalNodeId);
                if (interfaceNode == 0)
                {
                    throw new WindDataException($"The interface node {Configuration.ExternalNodeId} does not exist in {StructureFileName}.");
                }
            }

            var errors = new List<LoadsValidationError>();
            Dictionary<int, List<double[]>> data = WindDataReader.ReadAndGroupCardsByNodeId(interfaceNode, 1.0, Configuration.WindDataFile,
                Configuration.LcNodeIdsInWindFile, Configuration.IsDisplacementControlled, errors);
            if (errors.Any())
            {
                throw new WindDataException(LoadsValidationError.CreateErrorMessage(errors));
            }

            if (Configuration.CheckBnbcdForInterfacePoints)
            {
                CheckThatTheNodesHaveBoundaryConditions(data.Keys);
            }

            foreach (List<double[]> rows in data.Values)
            {
                foreach (double[] row in rows)
                {
                    Rotate(row);
                }
            }

            return data;
        }

        /// <summary>
        /// Times of the load cases of the analysis: 0, Increment, ... up to the simulation length.
        /// </summary>
        protected List<double> GetLoadCaseTimes()
        {
            if (Configuration.Increment <= 0)
            {
                throw new WindDataException("The time increment must be larger than 0.");
            }

            int numberOfLoadCases = (int)Math.Round(Configuration.SimulationLength / Configuration.Increment) + 1;
            return Enumerable.Range(0, numberOfLoadCases).Select(i => i * Configuration.Increment).ToList();
        }

        /// <summary>
        /// One nodal card per node and load case, the data interpolated at the load case times.
        /// </summary>
        protected List<SifCard> CreateInterpolatedCards(Dictionary<int, List<double[]>> data)
        {
            List<double> times = GetLoadCaseTimes();
            var cards = new List<SifCard>();
            for (int i = 0; i < times.Count; i++)
            {
                foreach (KeyValuePair<int, List<double[]>> node in data.OrderBy(n => n.Key))
                {
                    double[] values = WindDataReader.Interpolate(node.Value, times[i], $"data of node {node.Key} in {Path.GetFileName(Configuration.WindDataFile)}");
                    cards.Add(LoadsFile.CreateNodalCard(CardIdent, i + 1, node.Key, values));
                }
            }

            return cards;
        }

        /// <summary>
        /// Writes the Wajac loads (when there are any) followed by the given cards into the merge
        /// output L-file, copies the Wajac S-file to the merge output S-file and returns the name
        /// of the L-file.
        /// </summary>
        protected string WriteMergedLoadsFile(IEnumerable<SifCard> windCards)
        {
            string wajacLFile = string.IsNullOrEmpty(Configuration.Prefix) ? null : Path.Combine(Configuration.WorkingDirectory, Configuration.Prefix);
            List<SifCard> cards = LoadsFile.ReadCards(wajacLFile);
            cards.AddRange(windCards);

            string outputL = FileNames.GetMergeOutputL(StructureFileName, StructureNumber);
            LoadsFile.Write(Path.Combine(Configuration.WorkingDirectory, outputL), cards);

            string wajacSFile = Path.Combine(Configuration.WorkingDirectory, FileNames.GetWajacOutputS(StructureFileName, StructureNumber));
            if (File.Exists(wajacSFile))
            {
                File.Copy(wajacSFile, Path.Combine(Configuration.WorkingDirectory, FileNames.GetMergeOutputS(StructureFileName, StructureNumber)), true);
            }

            return outputL;
        }

        private void CheckThatTheNodesHaveBoundaryConditions(IEnumerable<int> nodes)
        {
            List<int> nodesWithBnbcd = Cards.GetCardsWithName(Cards.ReadCardsFromFile(Configuration.StructureFilePath), "BNBCD")
                .Select(c => Convert.ToInt32(c[0]))
                .ToList();
            int missing = nodes.FirstOrDefault(n => !nodesWithBnbcd.Contains(n));
            if (missing != 0)
            {
                throw new WindDataException($"The interface node {missing} has no boundary condition (BNBCD) in {StructureFileName}.");
            }
        }

        /// <summary>
        /// Turns the x and y components of the forces and of the moments by the wind direction
        /// about the vertical axis.
        /// </summary>
        private void Rotate(double[] row)
        {
            double angle = Transformation.DegreesToRadians(Configuration.WindDirection);
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            foreach (int x in new[] { 1, 4 })
            {
                double valueX = row[x];
                double valueY = row[x + 1];
                row[x] = (valueX * cos) - (valueY * sin);
                row[x + 1] = (valueX * sin) + (valueY * cos);
            }
        }
    }
}
