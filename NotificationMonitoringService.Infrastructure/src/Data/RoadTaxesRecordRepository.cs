using NotificationMonitoringService.Application.Services.Repository;
using NotificationMonitoringService.Domain.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace NotificationMonitoringService.Infrastructure.Data
{
    public class RoadTaxesRecordRepository : IRoadTaxesRecordRepository
    {
        private readonly ApplicationDbContext _context;

        public RoadTaxesRecordRepository(ApplicationDbContext context)
        {
            _context = context;
        }

        public IQueryable<RoadTaxesRecord> Query() => _context.RoadTaxesRecords;

        public IQueryable<RoadTaxesRecord> Query(Expression<Func<RoadTaxesRecord, bool>> predicate) => _context.RoadTaxesRecords.Where(predicate);

        public void Update(RoadTaxesRecord record) => _context.RoadTaxesRecords.Update(record);
    }
}
