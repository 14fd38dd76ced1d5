/*
 * Holds four VIS delivery counts: totals by sent state and counts within today.
 */
namespace NotificationMonitoringService.Application.Model
{
    public class RoadTaxesMonitoringStatus
    {
        public int SentVis { get; set; }
        public int NotSentVis { get; set; }
        public int SentVisToday { get; set; }
        public int NotSentVisToday { get; set; }
    }
}
