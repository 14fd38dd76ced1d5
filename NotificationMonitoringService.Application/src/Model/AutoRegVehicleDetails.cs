/*
 * Carries vehicle and payment details entirely as strings, so dates, amounts, weights and counts
 * such as ExpiryDate, PaymentAmount, VehicleWeight and NoOfPersons stay as text and any parsing
 * falls to the code that reads them. Property names mix PascalCase and underscore styles, and
 * name-based serialization sees them exactly as written.
 */
namespace NotificationMonitoringService.Application.Model
{
    public class AutoRegVehicleDetails
    {
        public string VehicleMake { get; set; }
        public string VehicleModel { get; set; }
        public string EngineNumber { get; set; }
        public string ChassisNumber { get; set; }
        public string OwnerName { get; set; }
        public string OwnerAddress { get; set; }
        public string VehicleColor { get; set; }
        public string StateOfRegistration { get; set; }
        public string ExpiryDate { get; set; }
        public string IssueDate { get; set; }
        public string PaymentReference { get; set; }
        public string ReferenceNumber { get; set; }
        public string Registration_Number { get; set; }
        public string Owner_Phone_number { get; set; }
        public string Vehicle_Type { get; set; }
        public string Vehicle_Category { get; set; }
        public string Registration_Center { get; set; }
        public string ServiceType { get; set; }
        public string PaymentStatus { get; set; }
        public string PaymentAmount { get; set; }
        public string EngineCapacity { get; set; }
        public string LoadWeight { get; set; }
        public string NoOfPersons { get; set; }
        public string VehicleWeight { get; set; }
    }
}
