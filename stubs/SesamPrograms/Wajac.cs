// Part of the Sesam programs stand-in (see Program.cs): Wajac, the wave load program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Reads WAJAC.INP (FILES structure prefix and loads prefix, OPT15 1 = wave loads or 2 =
    /// buoyancy, DEPTH, TIME length step, SEA direction seed height period or SPECTR Hs Tz) and
    /// the structure file (structure prefix T n .FEM) in the working directory, and writes the
    /// loads of a regular Airy wave (of height Hs and period Tz for an irregular sea) on the
    /// submerged nodes, one load case per time step: the loads file (loads prefix L n .FEM,
    /// BNLOAD cards), the S-file (loads prefix S n .FEM, the TIME and EQDS time axes and one
    /// TDLOAD card per load case) and WAJAC.LIS with the surface elevation per time step. A
    /// buoyancy run writes the calm-sea buoyancy of the submerged nodes into the BL and BS files
    /// instead.
    /// </summary>
    public static class Wajac
    {
        private const double Gravity = 9.80665;
        private const double WaterDensity = 1025.0;

        public static void Run(ProgramRun run)
        {
            var listing = run.OpenListing("WAJAC.LIS");
            var deck = new InputDeck(run.ReadInput("WAJAC.INP"));
            var files = deck.WordsAfter("FILES");
            if (files.Count < 2)
            {
                throw new ProgramFailure("WAJAC.INP gives no FILES structure prefix and loads prefix");
            }

            var structurePath = run.Files(files[0] + "T*.FEM").FirstOrDefault();
            var structure = structurePath != null
                ? (Path: structurePath, Prefix: files[0], Number: int.Parse(Path.GetFileNameWithoutExtension(structurePath).Substring(files[0].Length + 1)))
                : throw new ProgramFailure($"No structure file {files[0]}T*.FEM in the working directory");
            var model = FemModel.Read(structure.Path);

            var time = deck.Numbers("TIME");
            if (time.Count < 2 || time[1] <= 0)
            {
                throw new ProgramFailure("WAJAC.INP gives no TIME simulation length and time step");
            }

            var simulationLength = time[0];
            var timeStep = time[1];
            var depth = deck.Number(30.0, "DEPTH");
            var sea = deck.Numbers("SEA");
            var spectrum = deck.Numbers("SPECTR");
            var height = sea.Count >= 4 ? sea[2] : spectrum.Count >= 2 ? spectrum[0] : 0.0;
            var period = sea.Count >= 4 ? sea[3] : spectrum.Count >= 2 ? spectrum[1] : 10.0;
            var permanent = deck.Number(1, "OPT15") == 2;
            var prefix = files[1];
            var loadsFile = $"{prefix}{(permanent ? "BL" : "L")}{structure.Number}.FEM";
            var sFile = $"{prefix}{(permanent ? "BS" : "S")}{structure.Number}.FEM";
            if (period <= 0)
            {
                period = 10.0;
            }

            var steps = (int)Math.Round(simulationLength / timeStep) + 1;
            var omega = 2 * Math.PI / period;
            var waveNumber = omega * omega / Gravity;
            listing.Line($"Structure file: {Path.GetFileName(structure.Path)}, {model.Nodes.Count} nodes");
            listing.Line($"Regular wave: height {height} m, period {period} s, depth {depth} m, {steps} time steps of {timeStep} s");

            using (var loads = new SifWriter(File.Create(run.PathOf(loadsFile))))
            using (var timings = new SifWriter(File.Create(run.PathOf(sFile))))
            {
                FemModel.WriteIdent(loads);
                FemModel.WriteIdent(timings);
                // The calculation and the equation solver output times (start, step, end): one per
                // load case.
                timings.WriteCard("TIME", 0, timeStep, (steps - 1) * timeStep);
                timings.WriteCard("EQDS", 0, timeStep, (steps - 1) * timeStep);
                for (var step = 0; step < steps; step++)
                {
                    var loadCase = step + 1;
                    var t = step * timeStep;
                    var elevation = 0.5 * height * Math.Cos(omega * t);
                    timings.WriteTextCard("TDLOAD", $"Time {t:0.###}", 4, loadCase, 100 + $"Time {t:0.###}".Length, 0);
                    listing.Line($"Load case {loadCase}: time {t:0.###} s, surface elevation {elevation:0.####} m");
                    foreach (var (node, (x, _, z)) in model.Nodes.Where(n => n.Value.Z <= elevation && n.Value.Z >= -depth))
                    {
                        // Airy horizontal particle velocity (deep water decay), Morison drag on a
                        // unit diameter with Cd = 1; buoyancy of the calm sea for permanent loads.
                        var velocity = Math.PI * height / period * Math.Exp(waveNumber * Math.Min(z, 0)) * Math.Cos(omega * t - waveNumber * x);
                        var fx = permanent ? 0 : 0.5 * WaterDensity * velocity * Math.Abs(velocity);
                        var fz = permanent ? WaterDensity * Gravity * Math.PI / 4 : 0;
                        loads.WriteCard("BNLOAD", loadCase, 1, 0, 0, node, 6, fx, 0, fz, 0, 0, 0);
                    }
                }

                loads.WriteCard("IEND", 0);
                timings.WriteCard("IEND", 0);
            }

            listing.Line($"Written: {loadsFile}, {sFile}");
        }
    }
}
