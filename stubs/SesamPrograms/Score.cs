// Part of the Sesam programs stand-in (see Program.cs): score, the Sesam Core command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// "score fatigue -i spec.json [-wd folder] [-p] [-rec] [-hs] [-s] [-dbg] ... [full]":
    /// reads the JSON specification and checks that every file it names (relative to the working
    /// folder) exists, then runs the Sestra stand-in on the folder when it holds SESTRA.INP and
    /// keeps its results (results interface name with .SIN) as the results interface file; with
    /// -rec it rebuilds the responses into the results interface file instead (Reconstruct).
    /// "score precompute unit-response -i input folder -o output folder -m model [-n node] ...":
    /// runs the Wadam stand-in in the input folder and the Sestra stand-in on each of its unit
    /// loads, which writes the unit responses (name UnitResponses R n .SIN) into the output
    /// folder, and writes ResponseDatabase.json there with the nodes (-n) and the unit responses.
    /// Logs to SCORE.MLG. A missing file is logged as "score Error:", the text the task looks for.
    /// </summary>
    public static class Score
    {
        private static readonly Regex StructureFileName = new Regex(@"^(?<prefix>.*)T(?<number>\d+)\.FEM$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The unit responses that the responses are rebuilt from: the diffraction response to the
        /// wave elevation and the radiation responses to the six motions.
        /// </summary>
        private static readonly string[] ReconstructionUnitResponses =
        {
            "Diffraction", "RadiationTx", "RadiationTy", "RadiationTz", "RadiationRx", "RadiationRy", "RadiationRz"
        };

        public static void Run(ProgramRun run)
        {
            var workingDirectory = run.Flag("wd") ?? run.WorkingDirectory;
            var folderRun = new ProgramRun(run.Name, run.Arguments, workingDirectory);
            using var listing = new Listing(Path.Combine(workingDirectory, "SCORE.MLG"), "score");
            if (run.Arguments.FirstOrDefault() == "precompute")
            {
                Precompute(run, listing);
                listing.Line("score finished");
                return;
            }

            var specification = run.Flag("i") ?? throw Fail(listing, "No specification given (-i)");
            if (!File.Exists(specification))
            {
                throw Fail(listing, $"Specification {specification} not found");
            }

            listing.Line($"Command: {run.Arguments.FirstOrDefault()}; specification {specification}");
            string resultsInterfaceFile;
            using (var document = JsonDocument.Parse(File.ReadAllText(specification)))
            {
                resultsInterfaceFile = SpecifiedPath(document.RootElement, "ResultsInterfaceFile", workingDirectory);
                foreach (var path in Strings(document.RootElement).Where(LooksLikeFile))
                {
                    var full = Path.IsPathRooted(path) ? path : Path.Combine(workingDirectory, path.Replace('\\', '/'));
                    if (!File.Exists(full))
                    {
                        throw Fail(listing, $"File {path} named in the specification not found");
                    }

                    listing.Line($"Input file: {path}");
                }

                if (run.Arguments.Contains("-rec"))
                {
                    Reconstruct(document.RootElement, workingDirectory, resultsInterfaceFile, listing);
                }
            }

            if (File.Exists(Path.Combine(workingDirectory, "SESTRA.INP")))
            {
                Sestra.Run(folderRun, "SESTRA");
                folderRun.Listing.Dispose();
                listing.Line("Sestra finished");
                if (resultsInterfaceFile != null && File.Exists(Path.ChangeExtension(resultsInterfaceFile, ".SIN")))
                {
                    File.Copy(Path.ChangeExtension(resultsInterfaceFile, ".SIN"), resultsInterfaceFile, true);
                }
            }

            listing.Line("score finished");
        }

        private static void Precompute(ProgramRun run, Listing listing)
        {
            var (inputFolder, outputFolder, model) = (run.Flag("i"), run.Flag("o"), run.Flag("m"));
            if (inputFolder == null || outputFolder == null || model == null || !Directory.Exists(inputFolder))
            {
                throw Fail(listing, "precompute needs an input folder (-i), an output folder (-o) and a model (-m)");
            }

            var structure = StructureFileName.Match(Path.GetFileName(model));
            if (!structure.Success)
            {
                throw Fail(listing, $"The model {model} is no structure file (prefix T n .FEM)");
            }

            var number = structure.Groups["number"].Value;
            var wadamRun = new ProgramRun("Wadam", Array.Empty<string>(), inputFolder);
            Wadam.Run(wadamRun);
            wadamRun.Listing.Dispose();
            listing.Line("Wadam finished");
            foreach (var name in Wadam.UnitResponses)
            {
                var results = Path.Combine(Path.GetRelativePath(inputFolder, outputFolder), name + "UnitResponses");
                File.WriteAllText(Path.Combine(inputFolder, "SESTRA.INP"),
                    $"SUPE {number}\nMODEL {structure.Groups["prefix"].Value}\nLOAD {name}UnitLoads\nRESU {results}\n");
                var sestraRun = new ProgramRun("Sestra", Array.Empty<string>(), inputFolder);
                Sestra.Run(sestraRun, "SESTRA");
                sestraRun.Listing.Dispose();
                listing.Line($"Unit responses: {name}UnitResponsesR{number}.SIN");
            }

            var nodes = run.Arguments.Where((argument, i) => i > 0 && run.Arguments[i - 1] == "-n").Select(n => int.Parse(n, CultureInfo.InvariantCulture));
            File.WriteAllText(Path.Combine(outputFolder, "ResponseDatabase.json"), JsonSerializer.Serialize(
                new { Model = Path.GetFileName(model), Nodes = nodes, UnitResponses = Wadam.UnitResponses.ToDictionary(n => n, n => $"{n}UnitResponsesR{number}.SIN") },
                new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>
        /// Rebuilds the responses at the times of the SIMA motions file (a header line, then time
        /// and the six motions Tx Ty Tz Rx Ry Rz a line): the diffraction unit responses times the
        /// wave elevation (from the SIMA wave components file, else the wave elevation file: a
        /// header line, then time and elevation a line) plus each radiation unit response times
        /// its motion, one load case per time, into the results interface file.
        /// </summary>
        private static void Reconstruct(JsonElement specification, string folder, string resultsInterfaceFile, Listing listing)
        {
            string Input(string property) => SpecifiedPath(specification, property, folder) ?? throw Fail(listing, $"The specification gives no {property}");
            var motions = DataLines(File.ReadAllText(Input("SimaMotionsPath")));
            var components = SpecifiedPath(specification, "SimaWaveComponentsPath", folder) is { } componentsFile ? Wasim.WaveComponents(File.ReadAllText(componentsFile)) : null;
            var elevations = components == null ? DataLines(File.ReadAllText(Input("SimaWavePath"))) : null;
            var unitResponses = ReconstructionUnitResponses.Select(name => ReadResults(Input(name + "UnitResponsesPath"))).ToList();
            using (var results = new SifWriter(File.Create(resultsInterfaceFile ?? throw Fail(listing, "The specification gives no ResultsInterfaceFile"))))
            {
                foreach (var card in unitResponses[0].ModelCards)
                {
                    results.WriteCard(card);
                }

                for (var step = 0; step < motions.Count; step++)
                {
                    var time = motions[step][0];
                    var elevation = components?.Sum(c => c.Amplitude * Math.Cos(2 * Math.PI * time / c.Period + c.Phase)) ?? Interpolate(elevations, time);
                    var factors = new[] { elevation }.Concat(motions[step].Skip(1)).Concat(Enumerable.Repeat(0.0, 6)).Take(7).ToList();
                    foreach (var element in unitResponses[0].Forces.Keys)
                    {
                        var forces = Enumerable.Range(0, 3).Select(k => Enumerable.Range(0, 7).Sum(u => factors[u] * unitResponses[u].Forces[element][k]));
                        results.WriteCard("RVFORCES", new double[] { step + 1, element }.Concat(forces).ToArray());
                    }
                }

                results.WriteCard("IEND", 0);
            }

            listing.Line($"Responses at {motions.Count} times rebuilt into {Path.GetFileName(resultsInterfaceFile)}");
        }

        /// <summary>
        /// The cards of a results file other than its results and end, and the forces (shear x,
        /// shear y, moment) of each element in its first load case.
        /// </summary>
        private static (List<SifCard> ModelCards, Dictionary<int, double[]> Forces) ReadResults(string path)
        {
            var (modelCards, forces) = (new List<SifCard>(), new Dictionary<int, double[]>());
            using var reader = new SifReader(File.OpenRead(path));
            SifCard card;
            while ((card = reader.ReadCard()) != null)
            {
                if (card.Ident == "RVFORCES" && card.Length >= 5)
                {
                    forces.TryAdd((int)card[1], card.Data.Skip(2).Take(3).ToArray());
                }
                else if (!card.Ident.StartsWith("R", StringComparison.Ordinal) && card.Ident != "IEND")
                {
                    modelCards.Add(card);
                }
            }

            return (modelCards, forces);
        }

        /// <summary>
        /// The numbers of each line after the header line.
        /// </summary>
        private static List<double[]> DataLines(string text)
        {
            return text.Replace("\r\n", "\n").Split('\n').Skip(1)
                .Select(l => l.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(w => double.Parse(w, CultureInfo.InvariantCulture)).ToArray())
                .Where(numbers => numbers.Length >= 2)
                .ToList();
        }

        /// <summary>
        /// The value of the time series (time, value lines) at the time, linearly interpolated.
        /// </summary>
        private static double Interpolate(List<double[]> series, double time)
        {
            var next = series.FindIndex(p => p[0] >= time);
            if (next <= 0)
            {
                return series[next < 0 ? series.Count - 1 : 0][1];
            }

            var (before, after) = (series[next - 1], series[next]);
            return before[1] + (after[1] - before[1]) * (time - before[0]) / (after[0] - before[0]);
        }

        /// <summary>
        /// The full path of the file the specification names under the property, relative to the
        /// folder; null when it names none.
        /// </summary>
        private static string SpecifiedPath(JsonElement specification, string property, string folder)
        {
            return specification.TryGetProperty(property, out var value) && value.ValueKind == JsonValueKind.String && !string.IsNullOrEmpty(value.GetString())
                ? Path.Combine(folder, value.GetString().Replace('\\', '/'))
                : null;
        }

        private static ProgramFailure Fail(Listing listing, string message)
        {
            listing.Line("score Error: " + message);
            return new ProgramFailure(message);
        }

        private static System.Collections.Generic.IEnumerable<string> Strings(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    yield return element.GetString();
                    break;
                case JsonValueKind.Object:
                    foreach (var value in element.EnumerateObject().SelectMany(p => Strings(p.Value)))
                    {
                        yield return value;
                    }

                    break;
                case JsonValueKind.Array:
                    foreach (var value in element.EnumerateArray().SelectMany(Strings))
                    {
                        yield return value;
                    }

                    break;
            }
        }

        private static bool LooksLikeFile(string text)
        {
            var extension = Path.GetExtension(text ?? string.Empty).ToUpperInvariant();
            return extension is ".FEM" or ".SIN" or ".SIF" or ".INP" or ".JNL";
        }
    }
}
