using NotificationMonitoringService.Domain.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace NotificationMonitoringService.Application.Services.Repository
{
    public interface IRoadTaxesRecordRepository
    {
        IQueryable<RoadTaxesRecord> Query();
        IQueryable<RoadTaxesRecord> Query(Expression<Func<RoadTaxesRecord, bool>> predicate);
        void Update(RoadTaxesRecord record);
    }
}
