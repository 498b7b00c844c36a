using System;
using System.IO;

namespace SesamWindManager.Tests.GALDALORSesam
{
    /// <summary>
    /// Lays out the Sesam programs stand-in (stubs/SesamPrograms, built beside the tests) in a
    /// temporary folder the way the version-manager stand-in searches it, and points
    /// SESAM_AVM_FOLDER at it.
    /// </summary>
    internal static class SesamProgramsFolder
    {
        private static readonly (string Application, string Executable)[] Programs =
        {
            ("Wajac", "Wajac"), ("Sestra", "Sestra"), ("Splice", "Splice"), ("Splice", "gensod"), ("Framework", "Framework"),
            ("Wasim", "Wasim_Setup"), ("Wasim", "Wasim_Solve"), ("Wasim", "Wasim_Snapshots"), ("Wasim", "Wasim_Stru"), ("SesamCore", "score"),
        };

        public static string Install()
        {
            var folder = Directory.CreateTempSubdirectory("avm").FullName;
            var dll = Path.Combine(AppContext.BaseDirectory, "SesamPrograms.dll");
            foreach (var (application, executable) in Programs)
            {
                var versionFolder = Directory.CreateDirectory(Path.Combine(folder, application, "10.0.0")).FullName;
                var script = Path.Combine(versionFolder, executable);
                File.WriteAllText(script, $"#!/bin/sh\nexec dotnet \"{dll}\" {executable} \"$@\"\n");
                File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }

            Environment.SetEnvironmentVariable("SESAM_AVM_FOLDER", folder);
            return folder;
        }
    }
}
