using System;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// Reads the load cases a Wajac file (S- or L-file) defines from its TDLOAD cards (load case
    /// in the second field) and nodal and element load cards (load case in the first field).
    /// </summary>
    public static class DiscretizationReader
    {
        private static readonly string[] LoadCaseCards = { "TDLOAD", "BNLOAD", "BNDISPL", "BNACCLO", "BELOAD1", "BNWALO", "BEWALO1", "BGRAV" };

        public static Discretization Read(string file)
        {
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("The file does not exist: " + file, file);
            }

            var loadCases = Cards.ReadCardsFromFile(file)
                .Where(c => LoadCaseCards.Contains(c.Ident.Trim()) && c.Data.Length > 1)
                .Select(c => Convert.ToInt32(c.Ident.Trim() == "TDLOAD" ? c[1] : c[0]))
                .ToList();
            if (!loadCases.Any())
            {
                throw new WindDataException("No load cases are defined in " + Path.GetFileName(file));
            }

            return new Discretization(loadCases.Min(), loadCases.Max());
        }
    }
}
