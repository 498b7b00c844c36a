using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.Gravity
{
    /// <summary>
    /// Adds the self weight to the loads Sestra reads: a BGRAV card (load case 0, all time steps) at the
    /// end of the L-file &lt;loadsPrefix&gt;L&lt;n&gt;.FEM, and the GRAV command with the gravity in its S-file.
    /// </summary>
    public static class GravityLoadsAppender
    {
        /// <param name="sFileName">the S-file, e.g. "jacket_withWave_S1" or "jacket_withWave_S1.FEM", in the working directory</param>
        public static void AddGravityLoads(string workingDirectory, string loadsPrefix, string sFileName, double gravity, int superelementNumber = 1)
        {
            string lFile = FileNames.GetSesamFilePath(workingDirectory, loadsPrefix, FileSymbol.WindSimulation, superelementNumber);
            if (!System.IO.File.Exists(lFile))
            {
                throw new FileNotFoundException("The loads file to add gravity to does not exist", lFile);
            }

            FileModification.RemoveLastIendFromFemFile(lFile);
            System.IO.File.AppendAllLines(lFile, GravityCards.Bgrav(0, gravity));
            FileModification.AppendIendCardToEndOfFile(lFile);

            string sFile = Path.Combine(workingDirectory, Path.HasExtension(sFileName) ? sFileName : sFileName + ".FEM");
            List<string> lines = System.IO.File.Exists(sFile) ? System.IO.File.ReadAllLines(sFile).ToList() : new List<string>();
            lines.RemoveAll(l => SFileReader.IsCommand(l, "GRAV"));
            lines.Add("GRAV    " + SFileWriter.Number(gravity));
            System.IO.File.WriteAllLines(sFile, lines);
        }
    }
}
