/*
 * Application user identical to IdentityUser, adding no members of its own.
 */
using Microsoft.AspNetCore.Identity;

namespace NotificationMonitoringService.Domain.Entities
{
    public class User : IdentityUser
    {
        public User() : base()
        {

        }
    }
}
