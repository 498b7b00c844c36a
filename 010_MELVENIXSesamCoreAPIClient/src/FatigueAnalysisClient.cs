/*
 * Wraps a gRPC channel to a fatigue service. The constructor opens the channel and blocks until a
 * status call succeeds. RunAsync submits one analysis and remembers its work id, and
 * GetWorkStatusAsync polls that id. StartService separately launches the service executable and
 * returns a reference whose disposal kills that process.
 */
using MELVENIX.Sesam.Core.API.Fatigue.Grpc;
using MELVENIX.Sesam.Core.Messages;
using MELVENIX.Sesam.Core.Workflow.Contracts;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;
using System.Diagnostics;

namespace MELVENIX.Sesam.Core.API.Client;

public class FatigueAnalysisClient : IDisposable
{
    private const string DefaultUrl = "http://localhost:5100";
    private readonly GrpcChannel channel;
    // The work item the last RunAsync started; none before the first.
    private string workItemId = string.Empty;

    public TimeSpan ConnectionTimeout { get; set; } = TimeSpan.FromSeconds(10);

    /// <summary>
    /// With useHttp2 false the channel speaks gRPC-Web through an HttpClientHandler instead of
    /// plain HTTP/2. The constructor does not return until WaitForConnection succeeds or throws. It
    /// uses the default ten-second timeout, because ConnectionTimeout can only be set afterwards.
    /// </summary>
    public FatigueAnalysisClient(string url = DefaultUrl, bool useHttp2 = true)
    {
        if (useHttp2)
        {
            channel = GrpcChannel.ForAddress(url);
        }
        else
        {
            channel = GrpcChannel.ForAddress(url, new GrpcChannelOptions { HttpHandler = new GrpcWebHandler(new HttpClientHandler()) });
        }
        WaitForConnection();
    }

    public FatigueAnalysisClient(IServiceReference serviceReference, bool useHttp2 = true)
        : this(serviceReference.Url, useHttp2)
    {
    }

    /// <summary>
    /// Throws before launching if the executable path does not exist. The process runs with shell
    /// execution so it gets its own console, and the returned reference is the only handle to it.
    /// </summary>
    public static async Task<IServiceReference> StartService(string scapiPath, string url = DefaultUrl, int timeoutInSeconds = 1)
    {
        await Task.CompletedTask;

        if (!File.Exists(scapiPath))
        {
            throw new ArgumentException($"Service not found at {scapiPath}.", nameof(scapiPath));
        }

        var arguments = $"openapi -url {url}";
        var startInfo = new ProcessStartInfo(scapiPath, arguments)
        {
            UseShellExecute = true,// show console window - logging to stdout
        };
        var process = new Process()
        {
            StartInfo = startInfo,
        };

        process.Start();

        return new ServiceReference(url, process);
    }

    public async Task<WorkProgressInfo> RunAsync(FatigueAnalysisSpecification fatigueAnalysisSpecification, FatigueExecutionOptions executionOptions)
    {
        var client = new FatigueService.FatigueServiceClient(channel);

        var fatigueAnalysisInput = new FatigueAnalysisInput()
        {
            Options = new ExecutionOptions
            {
                WorkingDirectory = executionOptions.WorkingDirectory,
                DegreeOfParallelism = executionOptions.DegreeOfParallelism,
                VerboseLogging = executionOptions.VerboseLogging,
            },
            InputRootDirectory = executionOptions.InputRootDirectory,
            SestraInputFile = fatigueAnalysisSpecification.SestraInputFile,
            HotSpotCommandFile = fatigueAnalysisSpecification.HotSpotCommandFile,
            HotSpotModelFile = fatigueAnalysisSpecification.HotSpotModelFile,
            ScreeningCommandFile = fatigueAnalysisSpecification.ScreeningCommandFile,
            ScreeningModelFile = fatigueAnalysisSpecification.ScreeningModelFile,
            ModelFile = fatigueAnalysisSpecification.ModelFile,
            LoadFile = fatigueAnalysisSpecification.LoadFile,
            RunHotSpotCheck = executionOptions.CheckHotSpots,
            RunScreeningCheck = executionOptions.Screen,
        };

        var workStatus = await client.RunAsync(fatigueAnalysisInput);
        // Stored so that later GetWorkStatusAsync calls poll this run; a second RunAsync replaces
        // it.
        workItemId = workStatus.WorkId;

        return new WorkProgressInfo
        {
            Message = workStatus.Message,
            Progress = workStatus.TotalProgress,
            Status = (WorkStatus)workStatus.StatusCode,
            WorkItemId = workStatus.WorkId,
        };
    }

    public async Task<WorkProgressInfo> GetWorkStatusAsync()
    {
        await Task.CompletedTask;

        var client = new FatigueService.FatigueServiceClient(channel);
        var request = new WorkStatusRequest { WorkId = workItemId };
        // This gRPC call blocks, so the method is async in signature only. WaitForConnection calls
        // it before any run exists, so it also serves as a reachability probe.
        var status = client.GetWorkStatus(request);

        return new WorkProgressInfo
        {
            Message = status.Message,
            Progress = status.TotalProgress,
            Status = (WorkStatus)status.StatusCode,
            WorkItemId = status.WorkId,
        };
    }

    /// <summary>
    /// Explicit implementation, so the channel is released only through a using block or an
    /// IDisposable cast.
    /// </summary>
    void IDisposable.Dispose() => channel.Dispose();

    private void WaitForConnection()
    {
        var exception = default(Exception);
        var sw = Stopwatch.StartNew();
        // Each pass sleeps one second before probing, so a ten-second timeout allows about ten
        // attempts. A timeout of zero or less skips the loop and returns without error, as success
        // does; otherwise the last failure is rethrown.
        while (sw.Elapsed < ConnectionTimeout)
        {
            Task.Delay(TimeSpan.FromSeconds(1)).GetAwaiter().GetResult();
            try
            {
                GetWorkStatusAsync().GetAwaiter().GetResult();
                return;
            }
            catch(Exception ex)
            {
                exception = ex;
                continue;
            }
        }
        if(exception != null)
        {
            throw exception;
        }
    }

    private class ServiceReference : IServiceReference
    {
        private readonly Process process;

        internal ServiceReference(string url, Process process)
        {
            this.process = process;
            Url = url;
        }

        public string Url { get; }
        public async Task StopService()
        {
            await Task.CompletedTask;
            // Disposing the reference kills the launched process through this call.
            process?.Kill();
        }

        public void Dispose() => StopService().GetAwaiter().GetResult();
    }
}
