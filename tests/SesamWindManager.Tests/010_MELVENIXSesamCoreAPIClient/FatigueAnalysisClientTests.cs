/*
 * Runs the fatigue analysis client against a local service process started from the program named
 * by SCAPI_PATH, each test on a newly chosen loopback port. The analysis tests create a temporary
 * working folder with named text files, submit an analysis with RunAsync, and then poll
 * GetWorkStatusAsync until it completes, faults or 20 seconds pass. The remaining tests check
 * service shutdown, calls on a disposed client and a program path that does not exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MELVENIX.Sesam.Core.API.Client;
using MELVENIX.Sesam.Core.Messages;
using MELVENIX.Sesam.Core.Workflow.Contracts;
using Xunit;

namespace SesamWindManager.Tests.SesamCoreAPIClient;

/// <summary>
/// The client against the scapi stand-in (stubs/scapi) over loopback. The SCAPI_PATH setting
/// (environment variable) names the built scapi program.
/// </summary>
public class FatigueAnalysisClientTests
{
    private static string ScapiPath()
    {
        var path = Environment.GetEnvironmentVariable("SCAPI_PATH");
        // Fails the test with a message instead of trying to start an empty path.
        Assert.False(string.IsNullOrEmpty(path), "Set SCAPI_PATH to the built stubs/scapi program.");
        return path;
    }

    private static int FreePort()
    {
        // Binding to port 0 lets the system pick a free port, which is read back and then released
        // for the service to use.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static string NewWorkingDirectory(params string[] files)
    {
        // The "N" format gives 32 hex digits without dashes, so each test gets its own folder
        // name.
        var dir = Path.Combine(Path.GetTempPath(), "t010_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (var file in files)
        {
            File.WriteAllText(Path.Combine(dir, file), "content of " + file);
        }
        return dir;
    }

    private static FatigueAnalysisSpecification Specification() => new FatigueAnalysisSpecification
    {
        SestraInputFile = "SESTRA.INP",
        HotSpotCommandFile = "hs.jnl",
        HotSpotModelFile = "hs.fem",
        ScreeningCommandFile = "scr.jnl",
        ScreeningModelFile = "scr.fem",
        ModelFile = "T1.FEM",
        LoadFile = "L1.FEM",
    };

    /// <summary>
    /// Polls every 100 ms and returns the last status seen. If 20 seconds pass, that status may
    /// still be unfinished, and the caller's state assertion then fails.
    /// </summary>
    private static async Task<WorkProgressInfo> WaitForEndAsync(FatigueAnalysisClient client)
    {
        var sw = Stopwatch.StartNew();
        WorkProgressInfo status;
        do
        {
            await Task.Delay(100);
            status = await client.GetWorkStatusAsync();
        }
        while (status.Status != WorkStatus.Completed && status.Status != WorkStatus.Faulted && sw.Elapsed < TimeSpan.FromSeconds(20));
        return status;
    }

    [Fact]
    public async Task StartService_RunAsync_CompletesAnalysisReportedByGetWorkStatus()
    {
        var wd = NewWorkingDirectory("SESTRA.INP", "hs.jnl", "hs.fem", "T1.FEM", "L1.FEM");
        try
        {
            using var service = await FatigueAnalysisClient.StartService(ScapiPath(), $"http://127.0.0.1:{FreePort()}");
            using IDisposable disposable = new FatigueAnalysisClient(service);
            var client = (FatigueAnalysisClient)disposable;

            var started = await client.RunAsync(Specification(),
                new FatigueExecutionOptions { WorkingDirectory = wd, DegreeOfParallelism = 2, CheckHotSpots = true });
            var status = await WaitForEndAsync(client);

            // The first submission is expected to get work item id "1" and start as Pending. The
            // final poll should show full progress (1).
            Assert.Equal("1", started.WorkItemId);
            Assert.Equal(WorkStatus.Pending, started.Status);
            Assert.Equal(WorkStatus.Completed, status.Status);
            Assert.Equal(1, status.Progress);
            var log = File.ReadAllText(Path.Combine(wd, "SCORE.MLG"));
            Assert.Contains("Sestra: read L1.FEM", log);
            Assert.Contains("Hot spot check: read hs.fem", log);
            // Hot spot checking was requested and screening was not, so only the hot spot step
            // should appear in the log.
            Assert.DoesNotContain("Screening", log);

            // A second analysis, its load file missing, reports its own status.
            File.Delete(Path.Combine(wd, "L1.FEM"));
            await client.RunAsync(Specification(), new FatigueExecutionOptions { WorkingDirectory = wd, CheckHotSpots = true });
            status = await WaitForEndAsync(client);
            // Work item ids go up with each submission to the same service.
            Assert.Equal("2", status.WorkItemId);
            Assert.Equal(WorkStatus.Faulted, status.Status);
        }
        finally
        {
            Directory.Delete(wd, true);
        }
    }

    [Fact]
    public async Task GrpcWeb_RunAsync_WithMissingScreeningModel_ReportsFaulted()
    {
        var wd = NewWorkingDirectory("T1.FEM", "scr.jnl");
        try
        {
            using var service = await FatigueAnalysisClient.StartService(ScapiPath(), $"http://127.0.0.1:{FreePort()}");
            // With useHttp2 set to false, the test takes the gRPC-Web route named in its title.
            var client = new FatigueAnalysisClient(service, useHttp2: false);

            var spec = Specification();
            // With the solver input cleared and screening requested, scr.fem is the missing file.
            // The fault message must name it, and no log should be written.
            spec.SestraInputFile = null;
            await client.RunAsync(spec, new FatigueExecutionOptions { WorkingDirectory = wd, Screen = true });
            var status = await WaitForEndAsync(client);

            Assert.Equal(WorkStatus.Faulted, status.Status);
            Assert.Contains("scr.fem", status.Message);
            Assert.False(File.Exists(Path.Combine(wd, "SCORE.MLG")));
        }
        finally
        {
            Directory.Delete(wd, true);
        }
    }

    [Fact]
    public async Task StopService_EndsTheService_AndDisposedClientRefusesCalls()
    {
        var port = FreePort();
        var service = await FatigueAnalysisClient.StartService(ScapiPath(), $"http://127.0.0.1:{port}");
        try
        {
            IDisposable client = new FatigueAnalysisClient(service);

            // Disposing the client leaves the service running, and later calls must throw
            // ObjectDisposedException.
            client.Dispose();
            await Assert.ThrowsAsync<ObjectDisposedException>(() => ((FatigueAnalysisClient)client).GetWorkStatusAsync());

            await service.StopService();
            var sw = Stopwatch.StartNew();
            var listening = true;
            // Keeps connecting to the port. A refused connection shows the service has stopped
            // listening, and the loop gives up after 5 seconds.
            while (listening && sw.Elapsed < TimeSpan.FromSeconds(5))
            {
                try
                {
                    using var tcp = new TcpClient();
                    tcp.Connect(IPAddress.Loopback, port);
                    await Task.Delay(100);
                }
                catch (SocketException)
                {
                    listening = false;
                }
            }
            Assert.False(listening);
        }
        finally
        {
            // Stops the service also when an assertion failed before StopService.
            service.Dispose();
        }
    }

    [Fact]
    public async Task StartService_WithoutProgram_Throws()
    {
        // A path to a program that does not exist is rejected with ArgumentException.
        await Assert.ThrowsAsync<ArgumentException>(() =>
            FatigueAnalysisClient.StartService(Path.Combine(Path.GetTempPath(), "no_such_scapi")));
    }
}
