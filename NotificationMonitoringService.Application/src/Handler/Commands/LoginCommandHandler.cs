/*
 * Handles a login request through MediatR: it finds a user whose user name or email equals the
 * supplied value, checks the password through the password hasher, and on success returns a token
 * from the authentication service. Both failure paths return Success false with the same message.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using NotificationMonitoringService.Application.Model;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Application.Services.Repository;
using System.Threading;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Application.Handler.Commands
{
    public class LoginCommandHandler : IRequestHandler<LoginCommand, LoginResponse>
    {
        private readonly IUserRepository _userRepository;
        private readonly IAuthenticationServices _jwtService;
        private readonly IPasswordHasher _passwordHasher;

        public LoginCommandHandler(
            IUserRepository userRepository,
            IAuthenticationServices jwtService,
            IPasswordHasher passwordHasher)
        {
            _userRepository = userRepository;
            _jwtService = jwtService;
            _passwordHasher = passwordHasher;
        }

        public async Task<LoginResponse> Handle(LoginCommand request, CancellationToken cancellationToken)
        {
            // The single input is compared with both UserName and Email, so either identifier logs
            // in; if several rows match, FirstOrDefaultAsync takes whichever comes first from the
            // query.
            var user = await _userRepository.Query(x => x.UserName == request.UserNameOrEmail || x.Email == request.UserNameOrEmail)
                .FirstOrDefaultAsync();

            if (user == null)
            {
                // An unknown user and a wrong password get the same reply, so callers cannot
                // tell which user names exist.
                return new LoginResponse { Success = false, Message = "Invalid credentials." };
            }

            // The hasher gets the whole user record plus the plain password and decides the match
            // itself.
            if (!_passwordHasher.VerifyPassword(user, request.Password))
            {
                return new LoginResponse { Success = false, Message = "Invalid credentials." };
            }

            // A token is issued only after both the lookup and the password check have passed.
            var token = _jwtService.GenerateToken(user);

            return new LoginResponse
            {
                Success = true,
                Token = token,
                Message = "Login successful"
            };
        }
    }
}
