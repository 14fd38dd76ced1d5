/*
 * Declares password hashing and checking, on raw strings or against a User; login uses
 * VerifyPassword.
 */
using NotificationMonitoringService.Domain.Entities;

namespace NotificationMonitoringService.Application.Services
{
    public interface IPasswordHasher
    {
        string Hash(string password);
        bool Verify(string password, string passwordHash);
        bool VerifyPassword(User user, string password);
        string HashPassword(User user, string password);

    }
}
