using NotificationMonitoringService.Application.Services.Repository;
using NotificationMonitoringService.Domain.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace NotificationMonitoringService.Infrastructure.Data
{
    public class UserRepository : IUserRepository
    {
        private readonly ApplicationDbContext _context;

        public UserRepository(ApplicationDbContext context)
        {
            _context = context;
        }

        public IQueryable<User> Query(Expression<Func<User, bool>> predicate) => _context.Users.Where(predicate);
    }
}
