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

/// <summary>
/// Tests in this collection share one factory and its data, so each test reseeds through ResetAsync
/// before acting.
/// </summary>
[Collection("service")]
public class VISPushTests
{
    private readonly ServiceFactory _factory;

    public VISPushTests(ServiceFactory factory) => _factory = factory;

    /// <summary>
    /// The default revenue code is the one the backlog picks up; the test with "OTHER-001" expects
    /// that record to be skipped.
    /// </summary>
    private static RoadTaxesRecord Record(string reference, string issueDate = "2026-01-01", string revenueCode = "RW-001") =>
        new() { UniqueReference = reference, TransactionRefNo = reference, VehicleNo = "VEH-" + reference, IssueDate = issueDate, RevenueCode = revenueCode };

    [Fact]
    public async Task PushBacklog_HangfireJobMarksTheNewest100UnsentRoadWorthinessRecordsSent()
    {
        _factory.Vis.Answer = _ => VisHandler.Reply(true, "Posted");
        var sentBefore = Record("SENT", "2026-09-01");
        sentBefore.IsSentToVIS = true;
        sentBefore.VISResponseMsg = "earlier reply";
        // D3 padding makes the issue dates sort as strings in the same order as i, so REF1 is the
        // oldest of the 101.
        await _factory.ResetAsync(Enumerable.Range(1, 101).Select(i => Record("REF" + i, $"2026-01-{i:D3}"))
            .Append(sentBefore).Append(Record("OTHER", "2026-09-02", "OTHER-001")).ToArray());

        var reply = await (await _factory.CreateClient().PostAsync("/api/roadtaxesrecord/push-backlog-to-vis", null))
            .Content.ReadFromJsonAsync<MessageClass<string>>();
        Assert.Equal(1, reply.StatusId);

        var records = await _factory.RecordsAsync();
        // The endpoint only queues the job, so this polls for up to 60 seconds. The target is 101:
        // the 100 newly sent plus the record that was already sent.
        for (var waited = 0; records.Count(x => x.IsSentToVIS) < 101 && waited < 60; waited++)
        {
            await Task.Delay(1000);
            records = await _factory.RecordsAsync();
        }

        // Only 100 are taken per run, so REF1, the oldest, must stay unsent.
        Assert.All(records.Where(x => x.TransactionRefNo.StartsWith("REF") && x.TransactionRefNo != "REF1"), x =>
        {
            Assert.True(x.IsSentToVIS);
            Assert.Equal("Posted", x.VISResponseMsg);
            Assert.NotNull(x.SentToVISOn);
        });
        Assert.False(records.Single(x => x.TransactionRefNo == "REF1").IsSentToVIS);
        Assert.Equal("earlier reply", records.Single(x => x.TransactionRefNo == "SENT").VISResponseMsg);
        Assert.False(records.Single(x => x.TransactionRefNo == "OTHER").IsSentToVIS);
        var bearer = _factory.Services.GetRequiredService<IConfiguration>()["AppSettings:VISBearer"];
        // The header carries the SHA-512 of the configured bearer as lowercase hex, not the raw
        // value.
        Assert.Equal("Bearer " + Convert.ToHexStringLower(SHA512.HashData(Encoding.UTF8.GetBytes(bearer))), _factory.Vis.LastAuthorization);
    }

    [Fact]
    public async Task PushBacklog_SavesEachReplyOnItsRecord()
    {
        // The refused record gets an older send time so the test can show that a refusal leaves it
        // unchanged.
        var earlier = DateTime.Today.AddDays(-3);
        var refused = Record("REFUSED");
        refused.SentToVISOn = earlier;
        var down = Record("DOWN");
        down.VISResponseMsg = "earlier reply";
        var longReply = new string('L', 150);
        await _factory.ResetAsync(Record("NEW"), Record("POSTED"), refused, down, Record("LONG"));
        _factory.Vis.Answer = details => details.ReferenceNumber switch
        {
            "NEW" => VisHandler.Reply(true, "Vehicle posted"),
            "LONG" => VisHandler.Reply(true, longReply),
            "POSTED" => VisHandler.Reply(false, "Transaction already Posted"),
            "REFUSED" => VisHandler.Reply(false, "Registration_Number is required"),
            _ => new HttpResponseMessage(HttpStatusCode.ServiceUnavailable),
        };

        // One second of slack keeps a send time taken right at the start from failing the check.
        var before = DateTime.Now.AddSeconds(-1);
        using (var scope = _factory.Services.CreateScope())
        {
            // Calling the service directly runs the push inline, so there is no need to poll.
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
        Assert.True(records["LONG"].IsSentToVIS);
        // Replies longer than 100 characters are stored cut to their first 100.
        Assert.Equal(longReply[..100], records["LONG"].VISResponseMsg);
    }
}
