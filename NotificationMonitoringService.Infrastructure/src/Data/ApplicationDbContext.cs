using Microsoft.EntityFrameworkCore;
using NotificationMonitoringService.Domain.Entities;
using System;

namespace NotificationMonitoringService.Infrastructure.Data
{
    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
        {
        }

        public DbSet<User> Users { get; set; }
        public DbSet<RoadTaxesRecord> RoadTaxesRecords { get; set; }

        /// <summary>
        /// The code writes DateTime.Now and compares with DateTime.Today, so dates are kept
        /// without a time zone.
        /// </summary>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
        }
    }
}
