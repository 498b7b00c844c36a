// Stand-in for the Sesam programs that 007's tasks start as processes. The program is chosen by
// the name this executable is run under (a copy or link named Wajac, Sestra, Framework, ...), or,
// when run under its own name, by its first argument:
//   SesamPrograms Wajac /interface=line
// Each program reads the input file it is given in the working directory and writes the listing
// files and result files that the task that started it and the next step read. An input that
// cannot be read gives "*** ERROR" in the listing file and a non-zero exit code, as the real
// programs do.
using System;
using System.IO;
using System.Linq;

namespace SesamPrograms
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Run through "dotnet SesamPrograms.dll" or under its own name, the program is the
            // first argument.
            var name = Path.GetFileNameWithoutExtension(Environment.ProcessPath ?? "SesamPrograms");
            if ((string.Equals(name, "SesamPrograms", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "dotnet", StringComparison.OrdinalIgnoreCase))
                && args.Length > 0)
            {
                name = args[0];
                args = args.Skip(1).ToArray();
            }

            var run = new ProgramRun(name, args, Directory.GetCurrentDirectory());
            try
            {
                switch (name.ToLowerInvariant())
                {
                    case "wajac":
                        Wajac.Run(run);
                        break;
                    case "sestra":
                        Sestra.Run(run, "SESTRA");
                        break;
                    case "splice":
                        Sestra.Run(run, "SPLICE");
                        break;
                    case "gensod":
                        Gensod.Run(run);
                        break;
                    case "framework":
                        Framework.Run(run);
                        break;
                    case "wasim_setup":
                    case "wasim_solve":
                    case "wasim_snapshots":
                    case "wasim_stru":
                        Wasim.Run(run, name.Substring("wasim_".Length).ToLowerInvariant());
                        break;
                    case "score":
                        Score.Run(run);
                        break;
                    case "wadam":
                        Wadam.Run(run);
                        break;
                    default:
                        Console.Error.WriteLine($"Unknown Sesam program: {name}");
                        return 2;
                }
            }
            catch (ProgramFailure failure)
            {
                run.Listing?.Error(failure.Message);
                Console.Error.WriteLine(failure.Message);
                return 1;
            }
            finally
            {
                run.Listing?.Dispose();
            }

            return 0;
        }
    }
}
