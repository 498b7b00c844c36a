using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;

namespace MELVENIX.Sesam.Wind.NewDataMerger
{
    /// <summary>
    /// Reads and writes the cards of a Sesam loads file (L-file). A nodal card holds: load case,
    /// type, complex flag 0, 0, internal node number, number of degrees of freedom 6, then the six
    /// values. BNLOAD holds forces and moments, BNDISPL displacements and rotations (type 1:
    /// prescribed), BNACCLO accelerations.
    /// </summary>
    internal static class LoadsFile
    {
        public const string Forces = "BNLOAD";

        public const string Displacements = "BNDISPL";

        public const string Accelerations = "BNACCLO";

        /// <summary>
        /// The cards of the file without IEND; an empty list when the file does not exist.
        /// </summary>
        public static List<SifCard> ReadCards(string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return new List<SifCard>();
            }

            return Cards.ReadCardsFromFile(file).Select(c => ((SifData)c).Card).ToList();
        }

        public static SifCard CreateNodalCard(string ident, int loadCase, int node, double[] values)
        {
            var card = new SifCard(ident);
            double type = ident == Displacements ? 1.0 : 0.0;
            card.SetData(new double[] { loadCase, type, 0.0, 0.0, node, values.Length }.Concat(values).ToArray());
            return card;
        }

        /// <summary>
        /// Writes the cards and a closing IEND card.
        /// </summary>
        public static void Write(string file, IEnumerable<SifCard> cards)
        {
            using (var writer = new SifWriter(File.Create(file)))
            {
                foreach (SifCard card in cards)
                {
                    writer.WriteCard(card);
                }

                writer.WriteCard("IEND", 0.0, 0.0, 0.0, 0.0);
            }
        }
    }
}
