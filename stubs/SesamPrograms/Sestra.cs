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
    /// With multiple loads files the LOAD prefix names the main S-file (loads prefix S n, no
    /// extension), and the loads files of its LOAD lines are added up load case by load case.
    /// Writes the results file (results prefix R n .SIN) with the model cards and one RVFORCES card
    /// per element and load case, and the listing SESTRA.LIS (SPLICE.LIS); an input with SEPO
    /// (superelement points) also gets the superelement reduction (structure prefix SESTRA n
    /// .LOG; from a main S-file, the superelement S-file structure prefix S n, and for each loads
    /// file the time axis of its S-file as WAVE start step end in its prefix S n, no extension).
    /// An input without MODEL and RESU falls back to the structure file and the newest loads file
    /// of the folder.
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

            var mainSFile = run.PathOf($"{loadsPrefix}S{superelement}");
            var listedLoadsPaths = File.Exists(mainSFile)
                ? new InputDeck(File.ReadAllText(mainSFile)).Lines("LOAD").Where(l => l.Length > 1).Select(l => run.PathOf(l[1])).Where(File.Exists).ToList()
                : new System.Collections.Generic.List<string>();
            var fromMainSFile = loadsPrefix != null && listedLoadsPaths.Count > 0;
            var loadsPaths = loadsPrefix == null
                ? run.Files("*.FEM").Where(f => LoadsFileName.IsMatch(Path.GetFileName(f))).Take(1).ToList()
                : fromMainSFile ? listedLoadsPaths : new[] { run.PathOf($"{loadsPrefix}L{superelement}.FEM") }.Where(File.Exists).ToList();
            // The calm-sea gravity case's loads file holds only the load history (LOHI, LFAC
            // commands), no node loads: the structure is solved without loads.
            foreach (var history in loadsPaths.Where(p => new InputDeck(File.ReadAllText(p)).Has("LOHI")).ToList())
            {
                listing.Line($"Loads file: {Path.GetFileName(history)}, a load history without node loads");
                loadsPaths.Remove(history);
            }

            string resultsFile;
            if (loadsPaths.Count > 0)
            {
                var match = LoadsFileName.Match(Path.GetFileName(loadsPaths[0]));
                resultsFile = resultsPrefix != null ? $"{resultsPrefix}R{superelement}.SIN" : $"{match.Groups["prefix"].Value}R{match.Groups["number"].Value}.SIN";
                foreach (var loadsPath in loadsPaths)
                {
                    var loadCases = FemModel.Read(loadsPath).Loads;
                    foreach (var (loadCase, loads) in loadCases)
                    {
                        var sum = model.Loads.TryGetValue(loadCase, out var earlier) ? earlier : model.Loads[loadCase] = new System.Collections.Generic.Dictionary<int, (double, double, double)>();
                        foreach (var (node, (fx, fy, fz)) in loads)
                        {
                            sum.TryGetValue(node, out var f);
                            sum[node] = (f.Fx + fx, f.Fy + fy, f.Fz + fz);
                        }
                    }

                    listing.Line($"Loads file: {Path.GetFileName(loadsPath)}, {loadCases.Count} load cases");
                }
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
            if (deck.Number(0, "SEPO") > 0)
            {
                var reduction = fromMainSFile ? $"{structure.Prefix}S{structure.Number}" : $"{structure.Prefix}SESTRA{structure.Number}.LOG";
                WriteReduction(run.PathOf(reduction), model, deck.Numbers("RAYL"));
                listing.Line($"Superelement reduced to {model.Supernodes.Count} supernodes: {reduction}");
                foreach (var match in fromMainSFile ? loadsPaths.Select(p => LoadsFileName.Match(Path.GetFileName(p))) : Enumerable.Empty<Match>())
                {
                    var sFile = run.PathOf($"{match.Groups["prefix"].Value}S{match.Groups["number"].Value}");
                    var time = File.Exists(sFile + ".FEM") ? new InputDeck(File.ReadAllText(sFile + ".FEM")).Numbers("TIME") : new System.Collections.Generic.List<double>();
                    if (time.Count >= 3)
                    {
                        File.WriteAllText(sFile, FormattableString.Invariant($"WAVE    {time[0]} {time[1]} {time[2]}\n"));
                    }
                }
            }
        }

        /// <summary>
        /// The superelement reduced to its supernodes, 6 degrees of freedom each (x, y, z, rx, ry,
        /// rz), as the converters read it: each supernode the tip of a cantilever of one section
        /// (BendingStiffness, AxialStiffness) clamped at the lowest node, the mass of all elements
        /// (MassPerMetre) shared among the supernodes, Rayleigh damping from RAYL mass and
        /// stiffness factors, and per load case the loads of every node moved to its nearest
        /// supernode (force and its moment).
        /// </summary>
        private static void WriteReduction(string path, FemModel model, System.Collections.Generic.List<double> rayleigh)
        {
            const double BendingStiffness = 1.0e11, AxialStiffness = 1.0e12, MassPerMetre = 5000.0;
            var size = 6 * model.Supernodes.Count;
            var stiffness = new double[size, size];
            var mass = new double[size, size];
            var bottom = model.Nodes.Values.Min(n => n.Z);
            var length = model.Elements.Sum(e => Distance(model.Nodes[e.Node1], model.Nodes[e.Node2]));
            for (var i = 0; i < model.Supernodes.Count; i++)
            {
                var l = Math.Max(model.Nodes[model.Supernodes[i]].Z - bottom, 1.0);
                var d = 6 * i;
                stiffness[d, d] = stiffness[d + 1, d + 1] = 12 * BendingStiffness / (l * l * l);
                stiffness[d, d + 4] = stiffness[d + 4, d] = -6 * BendingStiffness / (l * l);
                stiffness[d + 1, d + 3] = stiffness[d + 3, d + 1] = 6 * BendingStiffness / (l * l);
                stiffness[d + 3, d + 3] = stiffness[d + 4, d + 4] = 4 * BendingStiffness / l;
                stiffness[d + 2, d + 2] = stiffness[d + 5, d + 5] = AxialStiffness / l;
                mass[d, d] = mass[d + 1, d + 1] = mass[d + 2, d + 2] = MassPerMetre * length / model.Supernodes.Count;
            }

            using var writer = new StreamWriter(path);
            string Numbers(Func<int, double> value) => string.Join(" ", Enumerable.Range(0, size).Select(c => value(c).ToString("E8", System.Globalization.CultureInfo.InvariantCulture)));
            void Matrix(string title, Func<int, int, double> value)
            {
                writer.WriteLine($"{title} {size}");
                for (var row = 0; row < size; row++)
                {
                    writer.WriteLine(Numbers(c => value(row, c)));
                }
            }

            Matrix("STIFFNESS MATRIX", (r, c) => stiffness[r, c]);
            Matrix("MASS MATRIX", (r, c) => mass[r, c]);
            Matrix("DAMPING MATRIX", (r, c) => rayleigh.ElementAtOrDefault(0) * mass[r, c] + rayleigh.ElementAtOrDefault(1) * stiffness[r, c]);
            foreach (var (loadCase, loads) in model.Loads)
            {
                var vector = new double[size];
                foreach (var (node, (fx, fy, fz)) in loads.Where(l => model.Nodes.ContainsKey(l.Key)))
                {
                    var p = model.Nodes[node];
                    var i = Enumerable.Range(0, model.Supernodes.Count).MinBy(s => Distance(p, model.Nodes[model.Supernodes[s]]));
                    var (x, y, z) = model.Nodes[model.Supernodes[i]];
                    var (rx, ry, rz) = (p.X - x, p.Y - y, p.Z - z);
                    var load = new[] { fx, fy, fz, ry * fz - rz * fy, rz * fx - rx * fz, rx * fy - ry * fx };
                    for (var k = 0; k < 6; k++)
                    {
                        vector[6 * i + k] += load[k];
                    }
                }

                writer.WriteLine($"LOAD VECTOR {loadCase} {size}");
                writer.WriteLine(Numbers(c => vector[c]));
            }
        }

        private static double Distance((double X, double Y, double Z) a, (double X, double Y, double Z) b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z));
        }
    }
}
