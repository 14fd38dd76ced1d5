/*
 * Carries a boolean status and a message, with lowercase property names.
 */
namespace NotificationMonitoringService.Application.Model
{
    public class VISResponse
    {
        public bool status { get; set; }
        public string message { get; set; }
    }
}
