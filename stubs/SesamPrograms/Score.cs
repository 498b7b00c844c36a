// Part of the Sesam programs stand-in (see Program.cs): score, the Sesam Core command line.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace SesamPrograms
{
    /// <summary>
    /// "score fatigue|precompute|reconstruct -i spec.json -wd folder [-hs] [-s] [-dbg] ... full":
    /// reads the JSON specification and checks that every file it names (relative to the working
    /// folder) exists, then runs the Sestra stand-in on the folder when it holds SESTRA.INP, and
    /// logs to SCORE.MLG. A missing file is logged as "score Error:", the text the task looks for.
    /// </summary>
    public static class Score
    {
        public static void Run(ProgramRun run)
        {
            var workingDirectory = run.Flag("wd") ?? run.WorkingDirectory;
            var folderRun = new ProgramRun(run.Name, run.Arguments, workingDirectory);
            using var listing = new Listing(Path.Combine(workingDirectory, "SCORE.MLG"), "score");
            var specification = run.Flag("i") ?? throw Fail(listing, "No specification given (-i)");
            if (!File.Exists(specification))
            {
                throw Fail(listing, $"Specification {specification} not found");
            }

            listing.Line($"Command: {run.Arguments.FirstOrDefault()}; specification {specification}");
            using (var document = JsonDocument.Parse(File.ReadAllText(specification)))
            {
                foreach (var path in Strings(document.RootElement).Where(LooksLikeFile))
                {
                    var full = Path.IsPathRooted(path) ? path : Path.Combine(workingDirectory, path.Replace('\\', '/'));
                    if (!File.Exists(full))
                    {
                        throw Fail(listing, $"File {path} named in the specification not found");
                    }

                    listing.Line($"Input file: {path}");
                }
            }

            if (File.Exists(Path.Combine(workingDirectory, "SESTRA.INP")))
            {
                Sestra.Run(folderRun, "SESTRA");
                folderRun.Listing.Dispose();
                listing.Line("Sestra finished");
            }

            listing.Line("score finished");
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
