using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using NotificationMonitoringService.Application.Model;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Domain.Entities;
using Xunit;

namespace NotificationMonitoringService.Tests;

[Collection("service")]
public class VISPushTests
{
    private readonly ServiceFactory _factory;

    public VISPushTests(ServiceFactory factory) => _factory = factory;

    private static RoadTaxesRecord Record(string reference, string issueDate = "2026-01-01") =>
        new() { UniqueReference = reference, TransactionRefNo = reference, VehicleNo = "VEH-" + reference, IssueDate = issueDate };

    [Fact]
    public async Task PushBacklog_HangfireJobMarksTheNewest100Sent()
    {
        _factory.Vis.Answer = _ => VisHandler.Reply(true, "Posted");
        await _factory.ResetAsync(Enumerable.Range(1, 101).Select(i => Record("REF" + i, $"2026-01-{i:D3}")).ToArray());

        var reply = await (await _factory.CreateClient().PostAsync("/api/roadtaxesrecord/push-backlog-to-vis", null))
            .Content.ReadFromJsonAsync<MessageClass<string>>();
        Assert.Equal(1, reply.StatusId);

        var records = await _factory.RecordsAsync();
        for (var waited = 0; records.Count(x => x.IsSentToVIS) < 100 && waited < 60; waited++)
        {
            await Task.Delay(1000);
            records = await _factory.RecordsAsync();
        }

        Assert.All(records.Where(x => x.TransactionRefNo != "REF1"), x =>
        {
            Assert.True(x.IsSentToVIS);
            Assert.Equal("Posted", x.VISResponseMsg);
            Assert.NotNull(x.SentToVISOn);
        });
        Assert.False(records.Single(x => x.TransactionRefNo == "REF1").IsSentToVIS);
        var bearer = _factory.Services.GetRequiredService<IConfiguration>()["AppSettings:VISBearer"];
        Assert.Equal("Bearer " + Convert.ToHexStringLower(SHA512.HashData(Encoding.UTF8.GetBytes(bearer))), _factory.Vis.LastAuthorization);
    }

    [Fact]
    public async Task PushBacklog_SavesEachReplyOnItsRecord()
    {
        var earlier = DateTime.Today.AddDays(-3);
        var refused = Record("REFUSED");
        refused.SentToVISOn = earlier;
        var down = Record("DOWN");
        down.VISResponseMsg = "earlier reply";
        await _factory.ResetAsync(Record("NEW"), Record("POSTED"), refused, down);
        _factory.Vis.Answer = details => details.ReferenceNumber switch
        {
            "NEW" => VisHandler.Reply(true, "Vehicle posted"),
            "POSTED" => VisHandler.Reply(false, "Transaction already Posted"),
            "REFUSED" => VisHandler.Reply(false, "Registration_Number is required"),
            _ => new HttpResponseMessage(HttpStatusCode.ServiceUnavailable),
        };

        var before = DateTime.Now.AddSeconds(-1);
        using (var scope = _factory.Services.CreateScope())
        {
            await scope.ServiceProvider.GetRequiredService<IVISPushService>().PushBacklogToVISAsync(await _factory.RecordsAsync());
        }
        var records = (await _factory.RecordsAsync()).ToDictionary(x => x.TransactionRefNo);

        Assert.True(records["NEW"].IsSentToVIS);
        Assert.Equal("Vehicle posted", records["NEW"].VISResponseMsg);
        Assert.True(records["NEW"].SentToVISOn >= before);
        Assert.True(records["POSTED"].IsSentToVIS);
        Assert.Equal("Transaction already Posted", records["POSTED"].VISResponseMsg);
        Assert.False(records["REFUSED"].IsSentToVIS);
        Assert.Equal("Registration_Number is required", records["REFUSED"].VISResponseMsg);
        Assert.Equal(earlier, records["REFUSED"].SentToVISOn);
        Assert.False(records["DOWN"].IsSentToVIS);
        Assert.Equal("earlier reply", records["DOWN"].VISResponseMsg);
        Assert.Null(records["DOWN"].SentToVISOn);
    }
}
