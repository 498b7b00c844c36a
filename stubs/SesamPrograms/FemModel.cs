// Part of the Sesam programs stand-in (see Program.cs).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// The nodes (GCOORD), two-node elements (GELMNT1), supernodes (BNBCD fix code 4) and node
    /// loads (BNLOAD) of a FEM file.
    /// </summary>
    public class FemModel
    {
        private static readonly Regex StructureFileName = new Regex(@"^(?<prefix>.*)T(?<number>\d+)\.FEM$", RegexOptions.IgnoreCase);

        public Dictionary<int, (double X, double Y, double Z)> Nodes { get; } = new Dictionary<int, (double, double, double)>();

        public List<(int Element, int Node1, int Node2)> Elements { get; } = new List<(int, int, int)>();

        /// <summary>
        /// The nodes a superelement retains: those with fix code 4 in a BNBCD card.
        /// </summary>
        public List<int> Supernodes { get; } = new List<int>();

        /// <summary>
        /// Load case → node → force (fx, fy, fz).
        /// </summary>
        public SortedDictionary<int, Dictionary<int, (double Fx, double Fy, double Fz)>> Loads { get; } = new SortedDictionary<int, Dictionary<int, (double, double, double)>>();

        public static FemModel Read(string path)
        {
            var model = new FemModel();
            using var reader = new SifReader(File.OpenRead(path));
            SifCard card;
            while ((card = reader.ReadCard()) != null)
            {
                switch (card.Ident)
                {
                    case "GCOORD" when card.Length >= 4:
                        model.Nodes[(int)card[0]] = (card[1], card[2], card[3]);
                        break;
                    case "GELMNT1" when card.Length >= 6:
                        // GELMNT1: elnox, elno, eltyp, eltyad, node 1, node 2, ...
                        model.Elements.Add(((int)card[1], (int)card[4], (int)card[5]));
                        break;
                    case "BNBCD" when card.Length >= 8 && card.Data.Skip(2).Contains(4):
                        // BNBCD: node, ndof, fix codes...
                        model.Supernodes.Add((int)card[0]);
                        break;
                    case "BNLOAD" when card.Length >= 9:
                        // BNLOAD: llc, lotyp, complx, (blank), node, ndof, rload...
                        if (!model.Loads.TryGetValue((int)card[0], out var loads))
                        {
                            loads = new Dictionary<int, (double, double, double)>();
                            model.Loads[(int)card[0]] = loads;
                        }

                        loads.TryGetValue((int)card[4], out var sum);
                        loads[(int)card[4]] = (sum.Item1 + card[6], sum.Item2 + card[7], sum.Item3 + card[8]);
                        break;
                }
            }

            return model;
        }

        /// <summary>
        /// The structure file (prefix T n .FEM) in the folder: its path, prefix and number; the
        /// newest when there are more. Null when there is none.
        /// </summary>
        public static (string Path, string Prefix, int Number)? FindStructureFile(ProgramRun run)
        {
            foreach (var file in run.Files("*.FEM").Concat(run.Files("*.fem")))
            {
                var match = StructureFileName.Match(System.IO.Path.GetFileName(file));
                if (match.Success)
                {
                    return (file, match.Groups["prefix"].Value, int.Parse(match.Groups["number"].Value));
                }
            }

            return null;
        }

        public static void WriteIdent(SifWriter writer)
        {
            writer.WriteCard("IDENT", 1, 1, 3);
        }
    }
}
