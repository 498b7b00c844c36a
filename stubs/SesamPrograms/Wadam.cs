// Part of the Sesam programs stand-in (see Program.cs): Wadam, the hydrodynamic analysis that
// Sesam Core's precompute runs for the unit loads of a floating structure.
using System;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Reads the hydrodynamic results file WADAM1.FEM (WGLOBDEF: load case, gravity, water density,
    /// depth flag, water depth) and the structure file (structure prefix T n .FEM) in the working
    /// directory, and writes, for each unit response, the unit loads on the submerged nodes of a
    /// member of unit diameter as a loads file (name UnitLoads L n .FEM, one load case of BNLOAD
    /// cards), which Sestra solves, and the listing WADAM1.LIS:
    /// Wave: the pressure load along x of a wave of unit amplitude, rho g pi/4 e^(z/depth);
    /// Diffraction: the wave load with the diffracted wave, twice the Wave load;
    /// Static: the buoyancy, rho g pi/4 upwards;
    /// RadiationTx, Ty, Tz, Rx, Ry, Rz: the added mass load of a unit acceleration of the floater
    /// along or about the axis through the origin, -rho pi/4 times the node's acceleration.
    /// </summary>
    public static class Wadam
    {
        public static readonly string[] UnitResponses =
        {
            "Diffraction", "Wave", "Static", "RadiationTx", "RadiationTy", "RadiationTz", "RadiationRx", "RadiationRy", "RadiationRz"
        };

        public static void Run(ProgramRun run)
        {
            var listing = run.OpenListing("WADAM1.LIS");
            run.ReadInput("WADAM1.FEM");
            SifCard globalDefinition;
            using (var reader = new SifReader(File.OpenRead(run.PathOf("WADAM1.FEM"))))
            {
                do
                {
                    globalDefinition = reader.ReadCard();
                }
                while (globalDefinition != null && globalDefinition.Ident != "WGLOBDEF");
            }

            if (globalDefinition == null || globalDefinition.Length < 5)
            {
                throw new ProgramFailure("WADAM1.FEM has no WGLOBDEF card with gravity, water density and depth");
            }

            // A depth flag of 0 means infinite water depth.
            var (gravity, density, depth) = (globalDefinition[1], globalDefinition[2], globalDefinition[3] == 0 ? double.PositiveInfinity : globalDefinition[4]);
            var structure = FemModel.FindStructureFile(run) ?? throw new ProgramFailure("No structure file (T-file) in the working directory");
            var submerged = FemModel.Read(structure.Path).Nodes.Where(n => n.Value.Z <= 0 && n.Value.Z >= -depth).ToList();
            var area = Math.PI / 4;
            foreach (var name in UnitResponses)
            {
                using var loads = new SifWriter(File.Create(run.PathOf($"{name}UnitLoadsL{structure.Number}.FEM")));
                FemModel.WriteIdent(loads);
                foreach (var (node, (x, y, z)) in submerged)
                {
                    var wave = density * gravity * area * Math.Exp(z / depth);
                    var (fx, fy, fz) = name switch
                    {
                        "Diffraction" => (2 * wave, 0.0, 0.0),
                        "Wave" => (wave, 0.0, 0.0),
                        "Static" => (0.0, 0.0, density * gravity * area),
                        _ => AddedMassLoad(name, density * area, x, y, z),
                    };
                    loads.WriteCard("BNLOAD", 1, 1, 0, 0, node, 6, fx, fy, fz, 0, 0, 0);
                }

                loads.WriteCard("IEND", 0);
            }

            listing.Line($"Gravity {gravity}, water density {density}, depth {depth}; {submerged.Count} submerged nodes of {Path.GetFileName(structure.Path)}");
            listing.Line($"Unit loads written for {string.Join(", ", UnitResponses)}");
        }

        /// <summary>
        /// The load -mass times the acceleration of the node at (x, y, z) for a unit acceleration
        /// of the floater along (RadiationT) or about (RadiationR) the axis.
        /// </summary>
        private static (double, double, double) AddedMassLoad(string radiation, double mass, double x, double y, double z)
        {
            var (ax, ay, az) = radiation switch
            {
                "RadiationTx" => (1.0, 0.0, 0.0),
                "RadiationTy" => (0.0, 1.0, 0.0),
                "RadiationTz" => (0.0, 0.0, 1.0),
                "RadiationRx" => (0.0, -z, y),
                "RadiationRy" => (z, 0.0, -x),
                _ => (-y, x, 0.0),
            };
            return (-mass * ax, -mass * ay, -mass * az);
        }
    }
}
