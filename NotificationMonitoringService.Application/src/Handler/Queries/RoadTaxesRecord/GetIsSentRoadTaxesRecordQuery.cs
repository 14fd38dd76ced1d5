/*
 * Reports VIS delivery counts for road-tax records. The handler runs four separate count queries
 * in sequence and fills a RoadTaxesMonitoringStatus, which it wraps in a MessageClass. Each query
 * is read-only through AsNoTracking and passes the cancellation token along.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using NotificationMonitoringService.Application.Services.Repository;
using NotificationMonitoringService.Domain.Entities;
using NotificationMonitoringService.Application.Model;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Application.Handler.Queries.RoadTaxesRecord
{
    public class GetIsSentRoadTaxesRecordQuery : IRequest<MessageClass<RoadTaxesMonitoringStatus>>
    {
    }

    public class GetIsSentRoadTaxesRecordQueryHandler
        : IRequestHandler<GetIsSentRoadTaxesRecordQuery, MessageClass<RoadTaxesMonitoringStatus>>

    {
        private readonly IRoadTaxesRecordRepository _roadTaxesRecordRepository;
        private readonly ILogger<GetIsSentRoadTaxesRecordQueryHandler> _logger;

        public GetIsSentRoadTaxesRecordQueryHandler(
            IRoadTaxesRecordRepository roadTaxesRecordRepository,
            ILogger<GetIsSentRoadTaxesRecordQueryHandler> logger)
        {
            _roadTaxesRecordRepository = roadTaxesRecordRepository;
            _logger = logger;
        }

        public async Task<MessageClass<RoadTaxesMonitoringStatus>> Handle(GetIsSentRoadTaxesRecordQuery request, CancellationToken cancellationToken)
        {
            try
            {
                var result = new RoadTaxesMonitoringStatus();

                // DateTime.Today is midnight on the server's local clock, so the window from today
                // up to, but not including, tomorrow's midnight covers the whole current local
                // day.
                var today = DateTime.Today;
                var tomorrow = today.AddDays(1);

                // These two totals split the records by IsSentToVIS. Because the queries run one
                // after another, rows that change in between can make the two totals not add up to
                // the row count at any single moment.
                result.NotSentVis = await _roadTaxesRecordRepository.Query(x => !x.IsSentToVIS).AsNoTracking().CountAsync(cancellationToken);
                result.SentVis = await _roadTaxesRecordRepository.Query(x => x.IsSentToVIS == true).AsNoTracking().CountAsync(cancellationToken);
                result.SentVisToday = await _roadTaxesRecordRepository.Query(x => x.IsSentToVIS == true && x.SentToVISOn >= today && x.SentToVISOn < tomorrow).AsNoTracking().CountAsync(cancellationToken);
                // This counts unsent records whose SentToVISOn still falls within today. Unsent
                // records with any other SentToVISOn value count in NotSentVis but not here.
                result.NotSentVisToday = await _roadTaxesRecordRepository.Query(x => x.IsSentToVIS == false && x.SentToVISOn >= today && x.SentToVISOn < tomorrow).AsNoTracking().CountAsync(cancellationToken);

                return new MessageClass<RoadTaxesMonitoringStatus>
                {
                    StatusId = 1,
                    StatusMessage = "Success",
                    Data = result
                };

            }
            catch (Exception ex)
            {
                // Any query failure is logged and turned into StatusId -1 with null Data, so the
                // caller gets a failed MessageClass instead of an exception.
                _logger.LogError(ex, "Error occurred while fetching road taxes monitoring status.");
                return new MessageClass<RoadTaxesMonitoringStatus>
                {
                    StatusId = -1,
                    StatusMessage = "An error occurred while processing the request.",
                    Data = null
                };
            }
        }
    }
}
