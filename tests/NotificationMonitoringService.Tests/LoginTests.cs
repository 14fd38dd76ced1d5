using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using NotificationMonitoringService.Application.Model;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Domain.Entities;
using NotificationMonitoringService.Infrastructure.Data;
using Xunit;

namespace NotificationMonitoringService.Tests;

[Collection("service")]
public class LoginTests
{
    private readonly ServiceFactory _factory;

    public LoginTests(ServiceFactory factory) => _factory = factory;

    private async Task<User> AddUserAsync()
    {
        await _factory.ResetAsync();
        using var scope = _factory.Services.CreateScope();
        var user = new User { UserName = "alice", Email = "alice@example.com" };
        user.PasswordHash = scope.ServiceProvider.GetRequiredService<IPasswordHasher>().HashPassword(user, "S3cret!pass");
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        context.Users.Add(user);
        await context.SaveChangesAsync();
        return user;
    }

    private async Task<LoginResponse> LoginAsync(string userNameOrEmail, string password)
    {
        var reply = await _factory.CreateClient().PostAsJsonAsync("/api/auth/login", new { userNameOrEmail, password });
        return await reply.Content.ReadFromJsonAsync<LoginResponse>();
    }

    [Fact]
    public async Task Login_ByUserNameOrEmail_ReturnsTokenNamingTheUser()
    {
        var user = await AddUserAsync();
        var jwt = _factory.Services.GetRequiredService<IConfiguration>().GetSection("Jwt");
        var validation = new TokenValidationParameters
        {
            IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt["Key"])),
            ValidIssuer = jwt["Issuer"],
            ValidAudience = jwt["Issuer"],
        };

        foreach (var name in new[] { "alice", "alice@example.com" })
        {
            var reply = await LoginAsync(name, "S3cret!pass");

            Assert.True(reply.Success);
            var principal = new JwtSecurityTokenHandler { MapInboundClaims = false }.ValidateToken(reply.Token, validation, out _);
            Assert.Equal(user.Id, principal.FindFirstValue(JwtRegisteredClaimNames.Sub));
            Assert.Equal("alice", principal.FindFirstValue(JwtRegisteredClaimNames.UniqueName));
            Assert.Equal("alice@example.com", principal.FindFirstValue(JwtRegisteredClaimNames.Email));
        }
    }

    [Fact]
    public async Task Login_UnknownUserOrWrongPassword_IsRefusedWithoutToken()
    {
        await AddUserAsync();

        var unknown = await LoginAsync("bob", "S3cret!pass");
        var wrong = await LoginAsync("alice", "wrong");

        Assert.False(unknown.Success);
        Assert.Equal("Invalid credentials.", unknown.Message);
        Assert.False(wrong.Success);
        Assert.Equal("Invalid credentials.", wrong.Message);
        Assert.Null(wrong.Token);
    }
}
