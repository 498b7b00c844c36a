// Part of the Sesam programs stand-in (see Program.cs): gensod, the pile-soil spring generator.
using System;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Reads gensod.inp and the structure file and writes linear soil springs for the nodes below
    /// the mudline (the lowest node level plus the pile length the input gives, 30 m by default):
    /// one GSPRNO card per node with a lateral stiffness growing linearly with the depth, in
    /// soil.10 (the name 007's GensodTask knows), and the listing GENSOD.LIS.
    /// </summary>
    public static class Gensod
    {
        private const double StiffnessPerMetre = 1.0e6;

        public static void Run(ProgramRun run)
        {
            var listing = run.OpenListing("GENSOD.LIS");
            var deck = new InputDeck(run.ReadInput("gensod.inp"));
            var structure = FemModel.FindStructureFile(run) ?? throw new ProgramFailure("No structure file (T-file) in the working directory");
            var model = FemModel.Read(structure.Path);
            if (model.Nodes.Count == 0)
            {
                throw new ProgramFailure("The structure file has no nodes");
            }

            var lowest = model.Nodes.Values.Min(n => n.Z);
            var mudline = lowest + deck.Number(30.0, "PILELENGTH", "LENGTH");
            var soilFile = "soil.10";
            var springs = 0;
            using (var writer = new SifWriter(File.Create(run.PathOf(soilFile))))
            {
                FemModel.WriteIdent(writer);
                foreach (var (node, (_, _, z)) in model.Nodes.Where(n => n.Value.Z <= mudline))
                {
                    var stiffness = StiffnessPerMetre * Math.Max(mudline - z, 1.0);
                    writer.WriteCard("GSPRNO", node, 1, 6, stiffness, stiffness, 0, 0, 0, 0);
                    springs++;
                }

                writer.WriteCard("IEND", 0);
            }

            listing.Line($"{springs} soil springs below the mudline at z = {mudline} written to {soilFile}");
        }
    }
}
