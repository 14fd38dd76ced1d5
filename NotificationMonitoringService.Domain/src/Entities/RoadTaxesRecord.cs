/*
 * Describes one road-tax payment record as persisted columns: payment references and amount, payer
 * contact data, vehicle details, revenue and agency codes, and processing state. Data annotations
 * set identity generation, required fields and column lengths for validation and schema mapping.
 * Processing state is kept as flag and timestamp pairs, some with a short message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace NotificationMonitoringService.Domain.Entities
{
    public class RoadTaxesRecord
    {
        /// <summary>
        /// The database assigns this on insert, so new records are added with the default of 0.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required(ErrorMessage = "Id is required")]
        public int Id { get; set; }
        public DateTime? DateCreated { get; set; }

        [MaxLength(350)]
        public string? TransactionRefNo { get; set; }
        public decimal? Amount { get; set; }

        /// <summary>
        /// A bare MaxLength sets no numeric limit, which Entity Framework maps to the provider's
        /// maximum-length text type.
        /// </summary>
        [MaxLength]
        public string? Name { get; set; }

        [MaxLength]
        public string? Address { get; set; }

        [MaxLength(150)]
        public string? Phone { get; set; }

        [MaxLength(500)]
        public string? TransactionTypeCode { get; set; }

        [MaxLength(500)]
        public string? TransactionTypeName { get; set; }

        [MaxLength]
        public string? VehicleNo { get; set; }

        [MaxLength]
        public string? VehicleType { get; set; }

        [MaxLength]
        public string? VehicleMake { get; set; }

        [MaxLength]
        public string? VehicleModel { get; set; }

        [MaxLength]
        public string? VehicleColor { get; set; }

        [MaxLength]
        public string? VehicleEngineNo { get; set; }

        [MaxLength]
        public string? VehicleChasisNo { get; set; }

        [MaxLength(50)]
        public string? StateRegistered { get; set; }

        [MaxLength(50)]
        public string? OwnersStateofResidence { get; set; }

        [MaxLength(150)]
        public string? ProcessingPoint { get; set; }

        [MaxLength]
        public string? EngineCapacity { get; set; }

        /// <summary>
        /// These three dates are kept as text of up to 50 characters, unlike DateCreated, so their
        /// format is whatever the writer supplies.
        /// </summary>
        [MaxLength(50)]
        public string? IssueDate { get; set; }

        [MaxLength(50)]
        public string? ExpiryDate { get; set; }

        [MaxLength(50)]
        public string? TransDate { get; set; }

        [MaxLength(500)]
        public string? RevenueCode { get; set; }

        [MaxLength(500)]
        public string? RevenueName { get; set; }

        [MaxLength(500)]
        public string? AgencyCode { get; set; }

        [MaxLength(500)]
        public string? AgencyName { get; set; }

        [MaxLength(500)]
        public string? PaymentRefNumber { get; set; }
        /// <summary>
        /// Nullable with a null default, these flags have three states: unset, true or false.
        /// </summary>
        public bool? IsSplited { get; set; } = null;
        public DateTime? DateSplited { get; set; }
        public bool? UpdateFRSC { get; set; } = null;

        /// <summary>
        /// Nullable in C#, but Required makes validation reject null and, by default, empty
        /// strings.
        /// </summary>
        [MaxLength]
        [Required(ErrorMessage = "Unique Reference is required")]
        public string? UniqueReference { get; set; }

        /// <summary>
        /// Starts false with SentToVISOn null; VISResponseMsg below holds at most 100 characters.
        /// </summary>
        [Required]
        public bool IsSentToVIS { get; set; } = false;
        public DateTime? SentToVISOn { get; set; } = null;

        [MaxLength(100)]
        public string? VISResponseMsg { get; set; }
        public DateTime? DateUpdatedFRSC { get; set; }

        [Required]
        public bool NotifyAutoReg { get; set; } = false;
        public DateTime? NotifyAutoRegOn { get; set; } = null;

        [MaxLength(100)]
        public string? NotifyAutoRegMsg { get; set; }
        /// <summary>
        /// Unlike the flags above, this one has no paired timestamp or message.
        /// </summary>
        public bool IsDownloadedToPDMS { get; set; } = false;
    }
}
