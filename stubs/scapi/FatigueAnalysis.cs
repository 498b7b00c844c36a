// Part of the scapi stand-in (see Program.cs): runs one fatigue analysis. In place of the Sesam
// Core solver it checks and reads every input file the analysis names, step by step (Sestra when
// a Sestra input is given, then the enabled checks), reporting progress, and writes the log
// SCORE.MLG to the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.Core.API.Fatigue.Grpc;
using MELVENIX.Sesam.Core.Workflow.Contracts;

namespace Scapi;

public static class FatigueAnalysis
{
    public const string LogFileName = "SCORE.MLG";

    public static void Run(FatigueAnalysisInput input, WorkItem item)
    {
        try
        {
            var workingDirectory = input.Options?.WorkingDirectory;
            if (string.IsNullOrEmpty(workingDirectory) || !Directory.Exists(workingDirectory))
            {
                item.Update(WorkStatus.Faulted, 0, $"Working directory not found: {workingDirectory}");
                return;
            }

            if (!input.RunHotSpotCheck && !input.RunScreeningCheck)
            {
                item.Update(WorkStatus.Faulted, 0, "Hot Spot Check or Screening Check is not enabled.");
                return;
            }

            // Relative paths name files under the input root, or the working directory without one.
            var inputRoot = string.IsNullOrEmpty(input.InputRootDirectory) ? workingDirectory : input.InputRootDirectory;
            var steps = new List<(string Name, string[] Files)>
            {
                ("Model", new[] { input.ModelFile }),
            };
            if (!string.IsNullOrEmpty(input.SestraInputFile))
            {
                steps.Add(("Sestra", new[] { input.SestraInputFile, input.LoadFile }));
            }
            if (input.RunHotSpotCheck)
            {
                steps.Add(("Hot spot check", new[] { input.HotSpotCommandFile, input.HotSpotModelFile }));
            }
            if (input.RunScreeningCheck)
            {
                steps.Add(("Screening check", new[] { input.ScreeningCommandFile, input.ScreeningModelFile }));
            }

            var log = new List<string> { $"Sesam Core fatigue analysis, work item {item.Id}" };
            for (var i = 0; i < steps.Count; i++)
            {
                var (name, files) = steps[i];
                item.Update(WorkStatus.Executing, (double)i / steps.Count, $"{name} running.");
                foreach (var file in files)
                {
                    if (string.IsNullOrEmpty(file))
                    {
                        item.Update(WorkStatus.Faulted, (double)i / steps.Count, $"{name}: an input file is not specified.");
                        return;
                    }

                    var path = Path.Combine(inputRoot, file);
                    if (!File.Exists(path))
                    {
                        item.Update(WorkStatus.Faulted, (double)i / steps.Count, $"{name}: file not found: {path}");
                        return;
                    }

                    var line = $"{name}: read {file} ({File.ReadAllBytes(path).Length} bytes)";
                    log.Add(line);
                    if (input.Options.VerboseLogging)
                    {
                        Console.WriteLine(line);
                    }
                }
            }

            log.Add("Fatigue analysis completed.");
            File.WriteAllLines(Path.Combine(workingDirectory, LogFileName), log);
            item.Update(WorkStatus.Completed, 1, "Fatigue analysis completed.");
        }
        catch (Exception ex)
        {
            item.Update(WorkStatus.Faulted, item.Progress, ex.Message);
        }
    }
}
