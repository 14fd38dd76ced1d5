/*
 * Queues a background job that pushes unsent road-worthiness records to VIS. The handler reads the
 * revenue code from AppSettings, loads the matching unsent records, and hands that list to
 * Hangfire, which later runs IVISPushService.PushBacklogToVISAsync. The handler then returns at
 * once, so its reply says only that the job was queued, not whether any record reached VIS.
 */
using MediatR;
using Hangfire;
using Microsoft.EntityFrameworkCore;
using NotificationMonitoringService.Application.Help;
using NotificationMonitoringService.Application.Model;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Application.Services.Repository;
using NotificationMonitoringService.Domain.Entities;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Application.Handler.Commands
{
    /// <summary>
    /// Request with no parameters; the handler always takes the newest 100 unsent road-worthiness records.
    /// </summary>
    public class PushAutoRegRoadWorthinessBackLogToVISCommand : IRequest<MessageClass<string>>
    {
    }
    public class PushAutoRegRoadWorthinessBackLogToVISHandler : IRequestHandler<PushAutoRegRoadWorthinessBackLogToVISCommand, MessageClass<string>>
    {
        private readonly IRoadTaxesRecordRepository _repo;
        private readonly IBackgroundJobClient _backgroundJobClient;
        private readonly AppSettings _appSettings;
        private readonly ILogger<PushAutoRegRoadWorthinessBackLogToVISHandler> _logger;

        public PushAutoRegRoadWorthinessBackLogToVISHandler(
            IRoadTaxesRecordRepository repo,
            IBackgroundJobClient backgroundJobClient, IOptions<AppSettings> appSettings,
            ILogger<PushAutoRegRoadWorthinessBackLogToVISHandler> logger)
        {
            _repo = repo;
            _backgroundJobClient = backgroundJobClient;
            _logger = logger;
            _appSettings = appSettings.Value;
        }

        public async Task<MessageClass<string>> Handle(PushAutoRegRoadWorthinessBackLogToVISCommand request, CancellationToken cancellationToken)
        {
            try
            {
                // Only records whose RevenueCode equals the configured RoadWorthenessRevenueCode
                // are picked, so records of other revenue types never enter this backlog.
                var revCode = _appSettings.RoadWorthenessRevenueCode;

                // Takes the 100 road-worthiness records not yet sent to VIS with the latest IssueDate.
                var backlog = await _repo.Query(x => !x.IsSentToVIS && x.RevenueCode == revCode)
                    .OrderByDescending(x => x.IssueDate)
                    .Take(100)
                    .ToListAsync();

                // Hangfire serializes the call and its argument, so the loaded list is stored with
                // the job and the worker receives that copy. An empty list is queued all the same.
                _backgroundJobClient.Enqueue<IVISPushService>(svc => svc.PushBacklogToVISAsync(backlog));

                // StatusId 1 makes MessageClass.IsSuccessful true, even though it only means the
                // job was enqueued.
                return new MessageClass<string>
                {
                    StatusId = 1,
                    StatusMessage = "Background job started",
                    Data = "VIS backlog queued for processing."
                };
            }
            catch (Exception ex)
            {
                // Any failure in the query or while enqueuing is logged here. The caller receives
                // StatusId -1 with null Data instead of an exception.
                _logger.LogError(ex, "Error occurred while pushing AutoReg Road Worthiness backlog to VIS.");

                return new MessageClass<string>
                {
                    StatusId = -1,
                    StatusMessage = "An error occurred while processing the request.",
                    Data = null
                };
            }
        }
    }
}
