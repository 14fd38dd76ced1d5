/*
 * Wraps a result with a status; IsSuccessful is true only when StatusId equals 1.
 */
namespace NotificationMonitoringService.Application.Model
{
    public class MessageClass<T>
    {
        public int StatusId { get; set; }
        public string StatusMessage { get; set; }
        public string RecordResponseObject { get; set; }
        public T Data { get; set; }
        public bool IsSuccessful => StatusId == 1;
    }
}
