using System.Net.Http.Json;
using NotificationMonitoringService.Application.Model;
using NotificationMonitoringService.Domain.Entities;
using Xunit;

namespace NotificationMonitoringService.Tests;

[Collection("service")]
public class MonitoringStatusTests
{
    private readonly ServiceFactory _factory;

    public MonitoringStatusTests(ServiceFactory factory) => _factory = factory;

    private static RoadTaxesRecord Record(bool sent, DateTime? sentOn) =>
        new() { UniqueReference = Guid.NewGuid().ToString(), IsSentToVIS = sent, SentToVISOn = sentOn };

    [Fact]
    public async Task IsSentStatus_CountsSentAndUnsentOverallAndToday()
    {
        var today = DateTime.Today.AddHours(1);
        await _factory.ResetAsync(
            Record(true, today), Record(true, today),
            Record(true, today.AddDays(-1)),
            Record(false, null), Record(false, null), Record(false, null),
            Record(false, today));

        var reply = await _factory.CreateClient()
            .GetFromJsonAsync<MessageClass<RoadTaxesMonitoringStatus>>("/api/roadtaxesrecord/is-sent-status");

        Assert.Equal(1, reply.StatusId);
        Assert.Equal(3, reply.Data.SentVis);
        Assert.Equal(4, reply.Data.NotSentVis);
        Assert.Equal(2, reply.Data.SentVisToday);
        Assert.Equal(1, reply.Data.NotSentVisToday);
    }
}
