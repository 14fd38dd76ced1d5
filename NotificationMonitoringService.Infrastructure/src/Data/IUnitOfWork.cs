using System.Threading.Tasks;

namespace NotificationMonitoringService.Infrastructure.Data
{
    public interface IUnitOfWork
    {
        Task<int> SaveChangesAsync();
    }
}
