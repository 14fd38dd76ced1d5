using Microsoft.AspNetCore.Identity;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Domain.Entities;

namespace NotificationMonitoringService.Infrastructure.Services
{
    /// <summary>
    /// Hashes and checks passwords with ASP.NET Core Identity's hasher.
    /// </summary>
    public class PasswordHasher : IPasswordHasher
    {
        private readonly PasswordHasher<User> _hasher = new PasswordHasher<User>();

        public string Hash(string password) => _hasher.HashPassword(null, password);

        public bool Verify(string password, string passwordHash) =>
            _hasher.VerifyHashedPassword(null, passwordHash, password) != PasswordVerificationResult.Failed;

        public bool VerifyPassword(User user, string password) =>
            _hasher.VerifyHashedPassword(user, user.PasswordHash, password) != PasswordVerificationResult.Failed;

        public string HashPassword(User user, string password) => _hasher.HashPassword(user, password);
    }
}
