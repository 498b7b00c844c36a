// Part of the Sesam programs stand-in (see Program.cs): Sestra and Splice, the structural solvers.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Reads SESTRA.INP (splice.inp for Splice: SUPE superelement n, MODEL structure prefix, LOAD
    /// loads prefix, RESU results prefix), the structure file (structure prefix T n .FEM) and the
    /// loads file (loads prefix L n .FEM, when there is one) in the working directory, and solves
    /// the structure as a cantilever clamped at its lowest node: for every element and load case
    /// the shear and the bending moment from the loads on the nodes above the element's lower end.
    /// Writes the results file (results prefix R n .SIN) with the model cards and one RVFORCES card
    /// per element and load case, and the listing SESTRA.LIS (SPLICE.LIS). An input without
    /// MODEL and RESU falls back to the structure file and the newest loads file of the folder.
    /// </summary>
    public static class Sestra
    {
        private static readonly Regex LoadsFileName = new Regex(@"^(?<prefix>.*)L(?<number>\d+)\.FEM$", RegexOptions.IgnoreCase);

        public static void Run(ProgramRun run, string program)
        {
            var listing = run.OpenListing(program + ".LIS");
            var deck = new InputDeck(run.ReadInput(program == "SPLICE" ? "splice.inp" : "SESTRA.INP"));
            var superelement = (int)deck.Number(1, "SUPE");
            var modelPrefix = deck.WordsAfter("MODEL").FirstOrDefault();
            var loadsPrefix = deck.WordsAfter("LOAD").FirstOrDefault();
            var resultsPrefix = deck.WordsAfter("RESU").FirstOrDefault();
            var structure = modelPrefix != null && File.Exists(run.PathOf($"{modelPrefix}T{superelement}.FEM"))
                ? (Path: run.PathOf($"{modelPrefix}T{superelement}.FEM"), Prefix: modelPrefix, Number: superelement)
                : FemModel.FindStructureFile(run) ?? throw new ProgramFailure($"No structure file {modelPrefix}T{superelement}.FEM in the working directory");
            var model = FemModel.Read(structure.Path);

            var loadsPath = loadsPrefix != null
                ? (File.Exists(run.PathOf($"{loadsPrefix}L{superelement}.FEM")) ? run.PathOf($"{loadsPrefix}L{superelement}.FEM") : null)
                : run.Files("*.FEM").FirstOrDefault(f => LoadsFileName.IsMatch(Path.GetFileName(f)));
            string resultsFile;
            if (loadsPath != null)
            {
                var match = LoadsFileName.Match(Path.GetFileName(loadsPath));
                resultsFile = resultsPrefix != null ? $"{resultsPrefix}R{superelement}.SIN" : $"{match.Groups["prefix"].Value}R{match.Groups["number"].Value}.SIN";
                foreach (var loadCase in FemModel.Read(loadsPath).Loads)
                {
                    model.Loads[loadCase.Key] = loadCase.Value;
                }

                listing.Line($"Loads file: {Path.GetFileName(loadsPath)}, {model.Loads.Count} load cases");
            }
            else
            {
                // No loads: the structure alone, one load case without loads.
                resultsFile = $"{resultsPrefix ?? structure.Prefix}R{structure.Number}.SIN";
                model.Loads[1] = new System.Collections.Generic.Dictionary<int, (double, double, double)>();
                listing.Line("No loads file: one load case without loads");
            }

            using (var results = new SifWriter(File.Create(run.PathOf(resultsFile))))
            {
                FemModel.WriteIdent(results);
                foreach (var (node, (x, y, z)) in model.Nodes)
                {
                    results.WriteCard("GCOORD", node, x, y, z);
                }

                foreach (var (element, node1, node2) in model.Elements)
                {
                    results.WriteCard("GELMNT1", element, element, 15, 0, node1, node2);
                }

                foreach (var (loadCase, loads) in model.Loads)
                {
                    foreach (var (element, node1, node2) in model.Elements)
                    {
                        var bottom = Math.Min(model.Nodes[node1].Z, model.Nodes[node2].Z);
                        double shearX = 0, shearY = 0, moment = 0;
                        foreach (var (node, (fx, fy, _)) in loads.Where(l => model.Nodes.ContainsKey(l.Key) && model.Nodes[l.Key].Z > bottom))
                        {
                            shearX += fx;
                            shearY += fy;
                            moment += Math.Sqrt(fx * fx + fy * fy) * (model.Nodes[node].Z - bottom);
                        }

                        results.WriteCard("RVFORCES", loadCase, element, shearX, shearY, moment);
                    }
                }

                results.WriteCard("IEND", 0);
            }

            listing.Line($"{model.Elements.Count} elements solved for {model.Loads.Count} load cases");
            listing.Line($"Results file: {resultsFile}");
        }
    }
}
