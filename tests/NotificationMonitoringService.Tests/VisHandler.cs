using System.Net;
using System.Net.Http.Json;
using NotificationMonitoringService.Application.Model;

namespace NotificationMonitoringService.Tests;

/// <summary>
/// Answers the service's VIS requests in tests: Answer decides the reply for each record.
/// </summary>
public class VisHandler : HttpMessageHandler
{
    /// <summary>
    /// Each request's JSON body is read back as AutoRegVehicleDetails so Answer can pick a reply
    /// per record.
    /// </summary>
    public Func<AutoRegVehicleDetails, HttpResponseMessage> Answer { get; set; } = _ => Reply(true, "Posted");
    public string LastAuthorization { get; private set; }

    /// <summary>
    /// A false status still comes back as HTTP 200.
    /// </summary>
    public static HttpResponseMessage Reply(bool status, string message) =>
        new(HttpStatusCode.OK) { Content = JsonContent.Create(new VISResponse { status = status, message = message }) };

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Each request overwrites this, so only the last header is kept.
        LastAuthorization = request.Headers.Authorization?.ToString();
        return Answer(await request.Content.ReadFromJsonAsync<AutoRegVehicleDetails>(cancellationToken));
    }
}
