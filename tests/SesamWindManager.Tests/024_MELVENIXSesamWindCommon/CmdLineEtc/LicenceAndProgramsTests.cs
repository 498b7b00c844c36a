/*
 * Covers the licence check, workspace version comparison, and finding and starting installed
 * programs through the process-wide application folder variable. Each test instance gets its own
 * temp folder name and records the variable's previous value. Install lays out stub program files
 * under that folder, and tests then point the variable at it. Dispose puts the variable back and
 * removes the folder. Because every test in the process shares the variable, the class is placed
 * in the collection named above so it does not run alongside other tests that set it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using MELVENIX.ApplicationVersionManager.Core;
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.AVM;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon.CmdLineEtc
{
    // SESAM_AVM_FOLDER is process-wide: kept off the end-to-end runs that set it too.
    [Collection("TaskProcessor")]
    public class LicenceAndProgramsTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no dashes) keeps instances apart; the folder
        /// exists only once Install writes into it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "t024avm_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before any test changes the variable so Dispose can restore it; if it was unset
        /// this is null and Dispose clears the variable again.
        /// </summary>
        private readonly string previousAvmFolder = Environment.GetEnvironmentVariable(AppVersionServiceLocator.ApplicationFolderVariable);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(AppVersionServiceLocator.ApplicationFolderVariable, previousAvmFolder);
            // Needed because tests that never call Install, such as the licence test, leave no
            // folder behind.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Returns the full path so tests can compare it with what the lookup reports; the default
        /// script is a shell stub that does nothing.
        /// </summary>
        private string Install(string relativePath, string script = "#!/bin/sh\n")
        {
            var path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, script);
            if (!OperatingSystem.IsWindows())
            {
                // Owner read, write and execute (mode 0700); without the execute bit the stub
                // could not be started on Unix-like systems.
                File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }

            return path;
        }

        [Fact]
        public async Task LicenceCheckIsRefusedAndNothingIsHeld()
        {
            var (hasLicence, message, daysLeft) = EntitlementCheck.CheckWindManagerLicense();
            Assert.False(hasLicence);
            Assert.Equal(0, daysLeft);
            Assert.Contains("No licence server", message);

            var asyncResult = await EntitlementCheck.CheckWindManagerLicenseAsync(false);
            Assert.False(asyncResult.hasValidLicense);

            // Nothing was checked out by the calls above, so the release succeeds with a count of
            // 0.
            Assert.Equal((true, "Released 0 Thales licence(s)."), EntitlementCheck.ReleaseAllThalesLicenses());
        }

        [Fact]
        public void WorkspaceVersionIsComparedPartByPart()
        {
            Assert.True(SWiMVersionCheckService.ModelVersionIsGreaterThanOrEqualTo(new SesamWindExtensionSetUp { Version = "4.3" }, "4.3.0.0"));
            Assert.False(SWiMVersionCheckService.ModelVersionIsGreaterThanOrEqualTo(new SesamWindExtensionSetUp { Version = "4.2.9" }, "4.3"));
            Assert.False(SWiMVersionCheckService.ModelVersionIsGreaterThanOrEqualTo(new SesamWindExtensionSetUp(), "4.3"));
        }

        [Fact]
        public void VersionManagerFindsInstalledProgramsInTheNamedFolder()
        {
            // 7.10.0 must win over 7.9.1, which holds only if parts are compared as numbers (10 >
            // 9) rather than as text.
            var newest = Install("Wajac/7.10.0/Wajac");
            var older = Install("Wajac/7.9.1/Wajac.exe");
            Install("Framework/3.6.6/bin/Framework");
            // A version folder that is not a version number does not make the application count as
            // listed.
            Install("Sestra/notaversion/Sestra");
            // Set after the files exist, so the lookup sees the finished layout.
            Environment.SetEnvironmentVariable(AppVersionServiceLocator.ApplicationFolderVariable, folder);

            Assert.Equal(newest, InstalledVersions.GetExe("Wajac"));
            // The version comes from the version folder, even though the executable sits one level
            // lower in bin.
            Assert.Equal("3.6.6", InstalledVersions.FrameworkVersionNumber());
            Assert.False(InstalledVersions.ApplicationIsListedInAvm("Sestra"));
            Assert.Null(InstalledVersions.GetExe("Xtract"));

            // An XML configuration names the folders itself; a required version narrows the choice.
            var config = Path.Combine(folder, "avm.xml");
            // "." resolves to the folder holding avm.xml, since the lookups below expect paths
            // under that folder.
            File.WriteAllText(config, "<AppVersionService><ApplicationFolder>.</ApplicationFolder></AppVersionService>");
            var searcher = new AppVersionService(new XmlDataContext(config)).AppVersionSearcher;
            // Requiring "7.9" selects 7.9.1 over the newer 7.10.0; "8" matches no installed
            // version, so null.
            Assert.Equal(older, searcher.GetExecutablePath("Wajac", "7.9", null, "Wajac"));
            Assert.Null(searcher.GetExecutablePath("Wajac", "8", null, "Wajac"));

            // With the variable cleared there is no folder to search, and the framework version
            // falls back to NoVersion.
            Environment.SetEnvironmentVariable(AppVersionServiceLocator.ApplicationFolderVariable, null);
            Assert.Equal(InstalledVersions.NoVersion, InstalledVersions.FrameworkVersionNumber());
        }

        [Fact]
        public void XtractIsStartedOnTheModelFileInItsFolder()
        {
            // The stub is a shell script, so this test runs only where /bin/sh can execute it.
            if (OperatingSystem.IsWindows())
            {
                return;
            }

            var marker = Path.Combine(folder, "started.txt");
            // The stub writes its working directory and first argument to a marker file, which
            // records how Xtract was launched.
            Install("Xtract/5.2.0/Xtract", $"#!/bin/sh\necho \"$(pwd) $1\" > '{marker}'\n");
            var modelFolder = Directory.CreateDirectory(Path.Combine(folder, "ws")).FullName;
            Environment.SetEnvironmentVariable(AppVersionServiceLocator.ApplicationFolderVariable, folder);

            using (var process = StartApplication.StartXtract(modelFolder, "T1.FEM"))
            {
                Assert.NotNull(process);
                // Waits up to 10 seconds; the marker is complete only after the script has exited.
                Assert.True(process.WaitForExit(10000));
            }

            // Confirms the working directory was the model folder and the only argument was the
            // model file name.
            Assert.Equal($"{modelFolder} T1.FEM", File.ReadAllText(marker).Trim());

            Environment.SetEnvironmentVariable(AppVersionServiceLocator.ApplicationFolderVariable, null);
            // Without the folder variable no Xtract is found, so no process is started.
            Assert.Null(StartApplication.StartXtract(modelFolder, "T1.FEM"));
        }
    }
}
