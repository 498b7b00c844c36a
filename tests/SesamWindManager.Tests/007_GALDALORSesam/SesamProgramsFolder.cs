/*
 * Builds a temporary folder with one shell script per table entry, each at
 * application/version/executable. Every script runs SesamPrograms.dll from the test output folder,
 * passing the executable name and then its own arguments. SESAM_AVM_FOLDER is then pointed at the
 * folder, replacing the folder from any earlier call for the whole process.
 */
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
        private static readonly (string Application, string Executable, string Version)[] Programs =
        {
            ("Wajac", "Wajac", "10.0.0"), ("Sestra", "Sestra", "10.9.0"), ("Splice", "Splice", "10.0.0"), ("Splice", "gensod", "10.0.0"),
            ("Framework", "Framework", "10.0.0"), ("Wasim", "Wasim_Setup", "10.0.0"), ("Wasim", "Wasim_Solve", "10.0.0"),
            ("Wasim", "Wasim_Snapshots", "10.0.0"), ("Wasim", "Wasim_Stru", "10.0.0"), ("SesamCore", "score", "4.1.0"), ("Wadam", "Wadam", "10.4.0"),
        };

        public static string Install()
        {
            var folder = Directory.CreateTempSubdirectory("avm").FullName;
            var dll = Path.Combine(AppContext.BaseDirectory, "SesamPrograms.dll");
            foreach (var (application, executable, version) in Programs)
            {
                var versionFolder = Directory.CreateDirectory(Path.Combine(folder, application, version)).FullName;
                var script = Path.Combine(versionFolder, executable);
                // The executable name is the first argument, which lets one dll serve every entry,
                // including the two Splice and four Wasim executables that share a version folder.
                File.WriteAllText(script, $"#!/bin/sh\nexec dotnet \"{dll}\" {executable} \"$@\"\n");
                File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }

            Environment.SetEnvironmentVariable("SESAM_AVM_FOLDER", folder);
            return folder;
        }
    }
}
