/*
 * Carries a status code and message, both kept as strings.
 */
namespace NotificationMonitoringService.Application.Model
{
    public class RoadTaxesPaymentNotificationResponse
    {
        public string statusCode { get; set; }
        public string message { get; set; }

    }
}
