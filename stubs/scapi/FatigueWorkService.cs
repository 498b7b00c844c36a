// Part of the scapi stand-in (see Program.cs): the FatigueService of the 030 contract.
using System.Threading.Tasks;
using Grpc.Core;
using MELVENIX.Sesam.Core.API.Fatigue.Grpc;
using MELVENIX.Sesam.Core.Workflow.Contracts;

namespace Scapi;

/// <summary>
/// Run queues the analysis as a new work item and answers at once; GetWorkStatus reports any work
/// item, and an unknown id as status None, so a client can ask before any work exists.
/// </summary>
public class FatigueWorkService : FatigueService.FatigueServiceBase
{
    private readonly WorkItems workItems;

    public FatigueWorkService(WorkItems workItems)
    {
        this.workItems = workItems;
    }

    public override Task<WorkStatusResponse> Run(FatigueAnalysisInput request, ServerCallContext context)
    {
        var item = workItems.Add();
        var response = item.ToResponse();
        Task.Run(() => FatigueAnalysis.Run(request, item));
        return Task.FromResult(response);
    }

    public override Task<WorkStatusResponse> GetWorkStatus(WorkStatusRequest request, ServerCallContext context)
    {
        var item = workItems.Find(request.WorkId);
        if (item == null)
        {
            return Task.FromResult(new WorkStatusResponse
            {
                WorkId = request.WorkId,
                StatusCode = (int)WorkStatus.None,
                Message = $"No work item {request.WorkId}.",
            });
        }

        return Task.FromResult(item.ToResponse());
    }
}
