/*
 * Builds seismic nodal cards and passes them to a subclass to write. Execute builds all cards
 * first and then calls the abstract Write. A WindDataException or IOException from either step
 * becomes an unsuccessful result carrying its message. Card building reads whichever acceleration
 * and displacement files are configured and checks the nodes against the prescribed list. It then
 * interpolates each node's rows at every load case time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.NewDataMerger.Validation;
using MELVENIX.Sesam.Wind.NewDataMerger.Wind;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Seismic
{
    /// <summary>
    /// Reads the seismic files of the configuration and turns them into nodal cards: BNACCLO for
    /// accelerations, BNDISPL for displacements, one per node and load case, the data interpolated
    /// at the load case times (load case k is the time (k - 1) * Increment).
    /// </summary>
    public abstract class SeismicOperatorBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(SeismicOperatorBase));

        protected SeismicOperatorBase(SeismicDataConfiguration configuration)
        {
            Configuration = configuration;
        }

        protected SeismicDataConfiguration Configuration { get; }

        /// <summary>
        /// Runs the operator. Failures do not throw: successful is false and message tells why.
        /// </summary>
        public (bool successful, string message) Execute()
        {
            try
            {
                // Write runs only after every card is built, so a validation failure leaves the
                // target file unchanged.
                return (true, Write(CreateSeismicCards()));
            }
            catch (WindDataException e)
            {
                Log.Error(e.Message);
                return (false, e.Message);
            }
            catch (IOException e)
            {
                Log.Error(e.Message);
                return (false, e.Message);
            }
        }

        /// <summary>
        /// Writes the cards and returns a message telling where.
        /// </summary>
        protected abstract string Write(List<SifCard> seismicCards);

        private List<SifCard> CreateSeismicCards()
        {
            // Both reads share this list, and it is checked only after both have run, so one
            // exception reports the problems of both files.
            var errors = new List<LoadsValidationError>();
            var data = new List<(string ident, Dictionary<int, List<double[]>> nodes, string file)>();
            if (!string.IsNullOrEmpty(Configuration.SeismicAccelerationDataFile))
            {
                data.Add((LoadsFile.Accelerations, SeismicDataReader.ReadAndGroupCardsByNodeOrZLevelId(Configuration, true, true, errors), Configuration.SeismicAccelerationDataFile));
            }

            if (!string.IsNullOrEmpty(Configuration.SeismicDisplacementDataFile))
            {
                data.Add((LoadsFile.Displacements, SeismicDataReader.ReadAndGroupCardsByNodeOrZLevelId(Configuration, false, true, errors), Configuration.SeismicDisplacementDataFile));
            }

            if (errors.Any())
            {
                throw new WindDataException(LoadsValidationError.CreateErrorMessage(errors));
            }

            List<int> prescribedNodes = Configuration.InternalNodeNumbersToApplySeismicLoadsTo ?? new List<int>();
            // The reported node is the first key not in the prescribed list, with acceleration
            // nodes ahead of displacement nodes. When the configured list is null, every node
            // counts as unprescribed.
            int nodeWithoutBoundaryCondition = data.SelectMany(d => d.nodes.Keys).FirstOrDefault(n => !prescribedNodes.Contains(n));
            if (data.SelectMany(d => d.nodes.Keys).Any(n => !prescribedNodes.Contains(n)))
            {
                throw new WindDataException($"Seismic data is given for node {nodeWithoutBoundaryCondition}, which has no prescribed boundary condition.");
            }

            // This check comes before the division below, because a zero or negative step gives no
            // usable load case count.
            if (Configuration.Increment <= 0)
            {
                throw new WindDataException("The time increment must be larger than 0.");
            }

            // Example: a length of 10 with an increment of 0.25 gives Round(40) + 1 = 41 load
            // cases, at times 0 to 10. Rounding absorbs quotients such as 39.9999.
            int numberOfLoadCases = (int)Math.Round(Configuration.SimulationLength / Configuration.Increment) + 1;
            var cards = new List<SifCard>();
            for (int loadCase = 1; loadCase <= numberOfLoadCases; loadCase++)
            {
                double time = (loadCase - 1) * Configuration.Increment;
                foreach ((string ident, Dictionary<int, List<double[]>> nodes, string file) in data)
                {
                    // Within a load case, all acceleration cards come before all displacement
                    // cards. Nodes are sorted by number, so the output order does not depend on
                    // dictionary order.
                    foreach (KeyValuePair<int, List<double[]>> node in nodes.OrderBy(n => n.Key))
                    {
                        // Interpolate throws when the time lies outside the node's rows, so each
                        // node's data must cover time 0 to the simulation length.
                        double[] values = WindDataReader.Interpolate(node.Value, time, $"seismic data of node {node.Key} in {Path.GetFileName(file)}");
                        cards.Add(LoadsFile.CreateNodalCard(ident, loadCase, node.Key, values));
                    }
                }
            }

            return cards;
        }
    }
}
