/*
 * Declares pushing road-tax records to VIS, run by Hangfire from the backlog handler.
 */
using NotificationMonitoringService.Domain.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Application.Services
{
    public interface IVISPushService
    {
        Task PushBacklogToVISAsync(List<RoadTaxesRecord> backlog);
    }
}
