using System.IO;
using System.Linq;
using MELVENIX.Sesam.SifApi.Core;

namespace MELVENIX.Sesam.Wind.Helpers.FEMFile
{
    /// <summary>
    /// Data of the Wadam hydrodynamic results file (WADAM1.FEM): WGLOBDEF (load case, gravity,
    /// water density, depth flag, water depth); a depth flag of 0 means infinite water depth.
    /// </summary>
    public static class Wadam
    {
        public static double ReadDepthFromWadam1FemFile(string wadam1FemFile)
        {
            ISifData globalDefinition = Cards.GetCardsWithName(Cards.ReadCardsFromFile(wadam1FemFile), "WGLOBDEF").FirstOrDefault();
            if (globalDefinition == null)
            {
                throw new InvalidDataException($"'{wadam1FemFile}' has no WGLOBDEF card.");
            }

            if (globalDefinition.Data.Length < 5 || (int)globalDefinition[3] == 0)
            {
                throw new InvalidDataException($"'{wadam1FemFile}' is for infinite water depth.");
            }

            return globalDefinition[4];
        }
    }
}
