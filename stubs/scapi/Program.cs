// Stand-in for the Sesam Core API service (scapi), the program FatigueAnalysisClient.StartService
// starts as "scapi openapi -url <url> [-dbg]". Serves the 030 contract FatigueService over gRPC
// and gRPC-Web on 127.0.0.1, at the port the -url argument names.
using System;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Scapi;

public static class Program
{
    private const string DefaultUrl = "http://127.0.0.1:5100";

    public static int Main(string[] args)
    {
        if (args.Length == 0 || args[0] != "openapi")
        {
            Console.Error.WriteLine("Usage: scapi openapi [-url <url>] [-dbg]");
            return 1;
        }

        var url = DefaultUrl;
        var debug = false;
        for (var i = 1; i < args.Length; i++)
        {
            if (args[i] == "-url" && i + 1 < args.Length)
            {
                url = args[++i];
            }
            else if (args[i] == "-dbg")
            {
                debug = true;
            }
        }

        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
        {
            Console.Error.WriteLine($"Not a valid url: {url}");
            return 1;
        }

        var builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(debug ? LogLevel.Debug : LogLevel.Warning);
        // Loopback only, whatever host the url names. Without TLS, Kestrel answers HTTP/2 only on an
        // HTTP/2-only endpoint; the client sends HTTP/2 for both gRPC and gRPC-Web.
        builder.WebHost.ConfigureKestrel(options =>
            options.Listen(IPAddress.Loopback, uri.Port, listen => listen.Protocols = HttpProtocols.Http2));
        builder.Services.AddGrpc();
        builder.Services.AddSingleton<WorkItems>();

        var app = builder.Build();
        app.UseGrpcWeb(new GrpcWebOptions { DefaultEnabled = true });
        app.MapGrpcService<FatigueWorkService>();
        Console.WriteLine($"scapi stand-in listening on http://127.0.0.1:{uri.Port}");
        app.Run();
        return 0;
    }
}
