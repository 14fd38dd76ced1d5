/*
 * Declares token creation for a user, used by the login handler.
 */
using NotificationMonitoringService.Domain.Entities;

namespace NotificationMonitoringService.Application.Services
{
    public interface IAuthenticationServices
    {
        string GenerateToken(User user);
    }
}
