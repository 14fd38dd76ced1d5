using Hangfire;
using Hangfire.PostgreSql;
using MediatR;
using Microsoft.EntityFrameworkCore;
using NotificationMonitoringService.Application.Handler.Commands;
using NotificationMonitoringService.Application.Handler.Queries.RoadTaxesRecord;
using NotificationMonitoringService.Application.Help;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Application.Services.Repository;
using NotificationMonitoringService.Infrastructure.Data;
using NotificationMonitoringService.Infrastructure.Services;

var builder = WebApplication.CreateBuilder(args);
var connectionString = builder.Configuration["AppSettings:DefaultConnection"];

builder.Services.Configure<AppSettings>(builder.Configuration.GetSection("AppSettings"));
builder.Services.AddDbContext<ApplicationDbContext>(options => options.UseNpgsql(connectionString));
builder.Services.AddScoped<IUserRepository, UserRepository>();
builder.Services.AddScoped<IRoadTaxesRecordRepository, RoadTaxesRecordRepository>();
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
builder.Services.AddScoped<IPasswordHasher, PasswordHasher>();
builder.Services.AddScoped<IAuthenticationServices, AuthenticationServices>();
builder.Services.AddHttpClient("DefaultClient");
builder.Services.AddScoped<IGenericHttpClientHandlerService, GenericHttpClientHandlerService>();
builder.Services.AddScoped<IVISPushService, VISPushService>();
builder.Services.AddHangfire(config => config.UsePostgreSqlStorage(options => options.UseNpgsqlConnection(connectionString)));
builder.Services.AddHangfireServer();
builder.Services.AddMediatR(config => config.RegisterServicesFromAssembly(typeof(LoginCommand).Assembly));

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
}

app.MapPost("/api/auth/login", (LoginCommand command, IMediator mediator) => mediator.Send(command));
app.MapGet("/api/roadtaxesrecord/is-sent-status", (IMediator mediator) => mediator.Send(new GetIsSentRoadTaxesRecordQuery()));
app.MapPost("/api/roadtaxesrecord/push-backlog-to-vis", (IMediator mediator) => mediator.Send(new PushAutoRegRoadWorthinessBackLogToVISCommand()));

app.Run();
