/*
 * Tests that the logger writes to a file named SesamWindManager.log in the folder passed to
 * LoggerFactory.SetLogOutputDirectory. Each line holds the level, the logger's type name and the
 * message. The test also checks that raising LoggerFactory.Level drops lower-level entries.
 * Because the level lives on the static LoggerFactory, the test restores it in finally.
 */
using System;
using System.IO;
using MELVENIX.Sesam.Wind.Logger;
using Xunit;

namespace SesamWindManager.Tests.SesamWindCommon
{
    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesItsLinesToTheLogFileInTheChosenFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "t024_" + Guid.NewGuid().ToString("N"));
            // The output directory has to be set before the logger is created and used, because
            // LogOutputPath is expected to lie in this folder.
            LoggerFactory.SetLogOutputDirectory(folder);
            try
            {
                var log = LoggerFactory.CreateLogger(typeof(LoggerTests));
                Assert.True(log.IsDebugEnabled);
                var text = log.Debug(new InvalidOperationException("boom"));
                log.Error("second line");

                Assert.Equal(Path.Combine(folder, "SesamWindManager.log"), LoggerFactory.LogOutputPath);
                Assert.True(LoggerFactory.LogFileExists);
                var content = File.ReadAllText(LoggerFactory.LogOutputPath);
                Assert.Contains("System.InvalidOperationException: boom", text);
                Assert.Contains($"DEBUG {typeof(LoggerTests).FullName} - {text}", content);
                Assert.Contains("ERROR", content);

                // The level is a static setting, so it also changes loggers that already exist, as
                // IsInfoEnabled on the same instance shows.
                LoggerFactory.Level = LogLevel.Error;
                Assert.False(log.IsInfoEnabled);
                log.Info("hidden");
                Assert.DoesNotContain("hidden", File.ReadAllText(LoggerFactory.LogOutputPath));
            }
            finally
            {
                // Without this reset, Error would stay the level for every later test in the
                // process, and their debug output would be lost.
                LoggerFactory.Level = LogLevel.Debug;
                Directory.Delete(folder, true);
            }
        }
    }
}
