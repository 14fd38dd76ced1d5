namespace NotificationMonitoringService.Application.Model
{
    /// <summary>
    /// Sign-in reply; Token is set only when Success is true.
    /// </summary>
    public class LoginResponse
    {
        public bool Success { get; set; }
        public string Token { get; set; }
        public string Message { get; set; }
    }
}
