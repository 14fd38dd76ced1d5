using MediatR;
using NotificationMonitoringService.Application.Model;

namespace NotificationMonitoringService.Application.Handler.Commands
{
    /// <summary>
    /// Sign-in request; UserNameOrEmail is matched against both the user name and the email.
    /// </summary>
    public class LoginCommand : IRequest<LoginResponse>
    {
        public string UserNameOrEmail { get; set; }
        public string Password { get; set; }
    }
}
