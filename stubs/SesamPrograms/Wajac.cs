// Part of the Sesam programs stand-in (see Program.cs): Wajac, the wave load program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Reads WAJAC.INP and the structure file (prefix T n .FEM) in the working directory and writes
    /// the wave loads of a regular Airy wave on the submerged nodes, one load case per time step:
    /// the loads file (prefix withWave_L n .FEM, BNLOAD cards), the S-file (prefix withWave_S n
    /// .FEM, one TDLOAD card per load case) and WAJAC.LIS with the wave height per time step.
    /// With multiple loads files (the input names the WaveLoads_ prefix) the files take that
    /// prefix; in the permanent loads folder the calm-sea buoyancy files (BL, BS) are written.
    /// </summary>
    public static class Wajac
    {
        private const double Gravity = 9.80665;
        private const double WaterDensity = 1025.0;

        public static void Run(ProgramRun run)
        {
            var listing = run.OpenListing("WAJAC.LIS");
            var deck = new InputDeck(run.ReadInput("WAJAC.INP"));
            var structure = FemModel.FindStructureFile(run) ?? throw new ProgramFailure("No structure file (T-file) in the working directory");
            var model = FemModel.Read(structure.Path);

            var simulationLength = deck.Number(double.NaN, "SIMLENGTH", "SIMULATIONLENGTH", "DURATION", "TIME");
            var timeStep = deck.Number(double.NaN, "TIMESTEP", "DT", "TSTEP");
            if (double.IsNaN(simulationLength) || double.IsNaN(timeStep) || timeStep <= 0)
            {
                throw new ProgramFailure("WAJAC.INP gives no simulation length and time step");
            }

            var depth = deck.Number(30.0, "DEPTH", "WATERDEPTH");
            var height = deck.Number(0.0, "HEIGHT", "WAVEHEIGHT", "HS");
            var period = deck.Number(10.0, "PERIOD", "WAVEPERIOD", "TP");
            var permanent = string.Equals(Path.GetFileName(run.WorkingDirectory), "PermanentLoads", StringComparison.OrdinalIgnoreCase);
            var prefix = deck.Words.Any(w => w.StartsWith("WaveLoads_", StringComparison.Ordinal)) ? "WaveLoads_" : structure.Prefix + "withWave_";
            var loadsFile = $"{prefix}{(permanent ? "BL" : "L")}{structure.Number}.FEM";
            var sFile = $"{prefix}{(permanent ? "BS" : "S")}{structure.Number}.FEM";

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
                for (var step = 0; step < steps; step++)
                {
                    var loadCase = step + 1;
                    var time = step * timeStep;
                    var elevation = 0.5 * height * Math.Cos(omega * time);
                    timings.WriteTextCard("TDLOAD", $"Time {time:0.###}", 4, loadCase, 100 + $"Time {time:0.###}".Length, 0);
                    listing.Line($"Load case {loadCase}: time {time:0.###} s, surface elevation {elevation:0.####} m");
                    foreach (var (node, (x, _, z)) in model.Nodes.Where(n => n.Value.Z <= elevation && n.Value.Z >= -depth))
                    {
                        // Airy horizontal particle velocity (deep water decay), Morison drag on a
                        // unit diameter with Cd = 1; buoyancy of the calm sea for permanent loads.
                        var velocity = Math.PI * height / period * Math.Exp(waveNumber * Math.Min(z, 0)) * Math.Cos(omega * time - waveNumber * x);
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
