using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using NotificationMonitoringService.Domain.Entities;
using NotificationMonitoringService.Infrastructure.Data;
using Xunit;

namespace NotificationMonitoringService.Tests;

/// <summary>
/// The service as Program joins it, on a test database that is dropped before each run.
/// </summary>
public class ServiceFactory : WebApplicationFactory<Program>
{
    public VisHandler Vis { get; } = new VisHandler();

    public ServiceFactory()
    {
        var connectionString = Environment.GetEnvironmentVariable("TEST_CONNECTION")
            ?? "Host=127.0.0.1;Port=5432;Database=notificationmonitoring_test;Username=postgres;Password=postgres";
        Environment.SetEnvironmentVariable("AppSettings__DefaultConnection", connectionString);
        using var context = new ApplicationDbContext(new DbContextOptionsBuilder<ApplicationDbContext>().UseNpgsql(connectionString).Options);
        context.Database.EnsureDeleted();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.ConfigureTestServices(services => services.AddHttpClient("DefaultClient").ConfigurePrimaryHttpMessageHandler(() => Vis));

    public async Task ResetAsync(params RoadTaxesRecord[] records)
    {
        using var scope = Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
        await context.RoadTaxesRecords.ExecuteDeleteAsync();
        await context.Users.ExecuteDeleteAsync();
        context.RoadTaxesRecords.AddRange(records);
        await context.SaveChangesAsync();
    }

    public async Task<List<RoadTaxesRecord>> RecordsAsync()
    {
        using var scope = Services.CreateScope();
        return await scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().RoadTaxesRecords.AsNoTracking().OrderBy(x => x.Id).ToListAsync();
    }
}

[CollectionDefinition("service")]
public class ServiceCollection : ICollectionFixture<ServiceFactory>
{
}
