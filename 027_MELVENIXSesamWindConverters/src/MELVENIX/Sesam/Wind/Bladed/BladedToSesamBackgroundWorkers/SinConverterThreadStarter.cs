/*
 * Converts a Bladed run into a SIN file in one pass. It reads the members and nodes from the
 * project file, checks that the line load files exist when they are asked for, and reads the loads
 * of both ends of every member. Only after all of that does it write the file. Each failure adds
 * one message starting with "Error" and returns at once, so callers can tell success from failure
 * by the text of the messages alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using OBBEBEX.One.Geometry;

namespace MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers
{
    /// <summary>
    /// Converts the member loads of a Bladed run into a SIN results file in SIF text form:
    /// GCOORD (node, x, y, z) per node, GELMNT1 (element, element, type 15 = beam, 0, start node,
    /// end node) per member, TDMATER (material number, name) per material, and per time step,
    /// member and end an RVFORCES card (time step, time, member, end, Fx, Fy, Fz, Mx, My, Mz).
    /// </summary>
    public static class SinConverterThreadStarter
    {
        /// <summary>
        /// Messages of the conversion; a failure is a line starting with "Error".
        /// </summary>
        public static List<string> ConvertToSinFile(BladedDataReaderSettings settings, string sinFile, bool includeBladedLineLoads)
        {
            var messages = new List<string>();
            try
            {
                // The undeformed forces file is used only when that option is on and its path is
                // set; otherwise the deformed load file is read.
                string loadFile = settings.ConvertUndeformedForces && !string.IsNullOrEmpty(settings.BladedEfFile) ? settings.BladedEfFile : settings.BladedLoadFile;
                var beams = new List<Beam>();
                if (!BladedDataReader.ReadProjectFile(settings.BladedProjectFile, new List<string>(), beams, out _, out Dictionary<int, Point3D> nodes, out _))
                {
                    messages.Add("Error: no members found in the Bladed project file " + settings.BladedProjectFile);
                    return messages;
                }

                if (includeBladedLineLoads)
                {
                    // Both files are derived from the load file's name by changing its extension,
                    // and the first missing one ends the conversion.
                    foreach (string lineLoadFile in new[] { "$LI", "$LE" }.Select(e => Path.ChangeExtension(loadFile, e)).Where(f => !File.Exists(f)))
                    {
                        messages.Add("Error: line loads file does not exist: " + lineLoadFile);
                        return messages;
                    }
                }

                // Every member end is read before the output is created, so an end that is not in
                // the load file returns before any SIN file is written.
                var endLoads = new List<(Beam beam, int end, List<double[]> loads)>();
                foreach (Beam beam in beams.OrderBy(b => b.Number))
                {
                    for (int end = 1; end <= 2; end++)
                    {
                        List<double[]> loads = BladedDataReader.ReadMemberEndLoads(loadFile, beam.Number, end);
                        if (loads == null)
                        {
                            messages.Add($"Error: member {beam.Number} end {end} is not in {Path.GetFileName(loadFile)}");
                            return messages;
                        }

                        endLoads.Add((beam, end, loads));
                    }
                }

                using (var writer = new SifWriter(File.Create(sinFile)))
                {
                    // Nodes are written in ascending node number; members follow in the order the
                    // project file reader gave them.
                    foreach (KeyValuePair<int, Point3D> node in nodes.OrderBy(n => n.Key))
                    {
                        writer.WriteCard("GCOORD", node.Key, node.Value.X, node.Value.Y, node.Value.Z);
                    }

                    foreach (Beam beam in beams)
                    {
                        writer.WriteCard("GELMNT1", beam.Number, beam.Number, 15, 0, beam.StartNodeNumber, beam.EndNodeNumber);
                    }

                    int materialNumber = 1;
                    foreach (StructureWithResults.StructureWithResultsBeamMaterial material in settings.Materials ?? new List<StructureWithResults.StructureWithResultsBeamMaterial>())
                    {
                        // Material numbers run 1, 2, 3, … in the order of settings.Materials.
                        writer.WriteTextCard("TDMATER", material.Name ?? string.Empty, 4, materialNumber++, 100 + (material.Name ?? string.Empty).Length, 0);
                    }

                    // The shortest series sets the step count, so every step has a row for each
                    // member end: ends with 1000 and 998 steps give 998 steps.
                    int steps = endLoads.Min(e => e.loads.Count);
                    for (int step = 0; step < steps; step++)
                    {
                        foreach ((Beam beam, int end, List<double[]> loads) in endLoads)
                        {
                            // Column 0 of a load row is the time; the remaining values follow the
                            // member and end. Step numbers in the file start at 1.
                            writer.WriteCard("RVFORCES", new double[] { step + 1, loads[step][0], beam.Number, end }.Concat(loads[step].Skip(1)));
                        }
                    }

                    writer.WriteCard("IEND", 0.0, 0.0, 0.0, 0.0);
                }

                messages.Add($"Converted {Path.GetFileName(loadFile)} to {Path.GetFileName(sinFile)}: {beams.Count} members, {nodes.Count} nodes");
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is ApplicationException || e is FormatException)
            {
                // Only I/O, data, application and format exceptions become messages; any other
                // exception reaches the caller.
                messages.Add("Error: " + e.Message);
            }

            return messages;
        }
    }
}
