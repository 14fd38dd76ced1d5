using NotificationMonitoringService.Domain.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace NotificationMonitoringService.Application.Services.Repository
{
    public interface IUserRepository
    {
        IQueryable<User> Query(Expression<Func<User, bool>> predicate);
    }
}
