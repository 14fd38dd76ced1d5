/*
 * Holds configuration values that are bound into the application and read through
 * IOptions<AppSettings>, as the backlog handler does for the road-worthiness revenue code.
 */
namespace NotificationMonitoringService.Application.Help
{
    public class AppSettings
    {
        public string ServiceBaseUrl { get; set; }
        public string GenerateUtinServiceUrl { get; set; }
        public string DefaultConnection { get; set; }
        public string MerchantCode { get; set; }
        public string UnclassifiedRevenueCode { get; set; }
        public string PDMSStartDate { get; set; }
        public string ChannelCode { get; set; }
        public string BarcodeServiceUrl { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// The VIS backlog handler picks road-worthiness records by this code, and it skips records
        /// with any other RevenueCode.
        /// </summary>
        public string RoadWorthenessRevenueCode { get; set; }
        public string AutoRegPasskey { get; set; }
        public string VISServiceUrl { get; set; }
        public string StateName { get; set; }
        public string DMPSLOGEVENTSConnection { get; set; }
        public string AutoRegStateCode { get; set; }
        public string AutoRegMerchantCode { get; set; }
        public string AutoRegServiceBaseUrl { get; set; }
        public string AssessmentRepositoryServiceBaseUrl { get; set; }
        public string AutoRegSourceName { get; set; }
        public string VISBearer { get; set; }
        public string ReceiptPrefixValue { get; set; }
        public string AutoRegAgencyCode { get; set; }
        public string AutoRegAgencyName { get; set; }
        public string VISNotificationRequire { get; set; }
        public string AutoRegPaymentNotificationRequire { get; set; }
        /// <summary>
        /// This is kept as one string, so whatever reads it must split or parse it.
        /// </summary>
        public string AllowedIPs { get; set; }
        /// <summary>
        /// If these int settings are missing from configuration, they keep the C# default of 0.
        /// </summary>
        public int MyDatabaseTimeoutSetting { get; set; }
        public string PayValueServiceBaseUrl { get; set; }
        public string PaymentNormalizationBaseUrl { get; set; }
        public string CMBSServiceBaseUrl { get; set; }
        public string PAYERevenueCode { get; set; }
        public int BatchSize { get; set; }
        public int WebHookMaxRetryAttempts { get; set; }

    }
}
