namespace NotificationMonitoringService.Infrastructure.Shared
{
    public static class AppConstants
    {
        /// <summary>
        /// Path on AppSettings.VISServiceUrl that takes one vehicle record.
        /// </summary>
        public const string VISServiceMethod = "/api/vehicle/roadworthiness";
    }
}
