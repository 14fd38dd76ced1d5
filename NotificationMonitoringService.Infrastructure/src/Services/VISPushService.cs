/*
 * Sends each saved road tax record in a backlog to the VIS service and records the outcome on the
 * record itself. A hashed bearer is built once from settings, then each record is mapped to a
 * request, posted, and its sent flag and reply message are set from the response. Changes are only
 * marked on the repository inside the loop and are written in one unit-of-work save after every
 * record has been tried, so a failure on one record does not stop the others.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using NotificationMonitoringService.Application.Help;
using NotificationMonitoringService.Application.Model;
using NotificationMonitoringService.Application.Services;
using NotificationMonitoringService.Application.Services.Repository;
using NotificationMonitoringService.Domain.Entities;
using NotificationMonitoringService.Infrastructure.Data;
using NotificationMonitoringService.Infrastructure.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Infrastructure.Services
{
    public class VISPushService : IVISPushService
    {
        /// <summary>
        /// Only marks records as changed; nothing reaches storage until the unit of work saves.
        /// </summary>
        private readonly IRoadTaxesRecordRepository _roadTaxesRecordRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger<VISPushService> logger;
        private readonly IGenericHttpClientHandlerService _genericHttpClientHandlerService;
        private readonly AppSettings _appSettings;

        public VISPushService(
            IGenericHttpClientHandlerService genericHttpClientHandlerService,
            IRoadTaxesRecordRepository roadTaxesRecordRepository,
            IUnitOfWork unitOfWork,
            IOptions<AppSettings> appSettings,
            ILogger<VISPushService> logger)
        {
            _roadTaxesRecordRepository = roadTaxesRecordRepository;
            _unitOfWork = unitOfWork;
            this.logger = logger;
            _genericHttpClientHandlerService = genericHttpClientHandlerService;
            // Settings are read once here and reused for the bearer, URL and state name on every
            // push.
            _appSettings = appSettings.Value;
        }

        /// <summary>
        /// An empty backlog posts nothing but still calls the save; a null backlog throws at the
        /// loop before any save.
        /// </summary>
        public async Task PushBacklogToVISAsync(List<RoadTaxesRecord> backlog)
        {
            // Create the SHA512 bearer once — required for every VIS request
            string bearer = HashValuesExtention.CreateSHA512(_appSettings.VISBearer.Trim());
            logger.LogInformation($"VIS BaseUrl: {_appSettings.VISServiceUrl}");

            foreach (var record in backlog)
            {
                try
                {
                    // Map the saved record back into a VIS request model
                    var request = new AutoRegVehicleDetails
                    {
                        VehicleMake = record.VehicleMake,
                        VehicleModel = record.VehicleModel,
                        EngineNumber = record.VehicleEngineNo,
                        ChassisNumber = record.VehicleChasisNo,
                        OwnerName = record.Name,
                        OwnerAddress = record.Address,
                        VehicleColor = record.VehicleColor,
                        StateOfRegistration = _appSettings.StateName,
                        ExpiryDate = record.ExpiryDate,
                        IssueDate = record.IssueDate,
                        PaymentReference = record.PaymentRefNumber,
                        ReferenceNumber = record.TransactionRefNo,
                        Registration_Number = record.VehicleNo,
                        Owner_Phone_number = record.Phone,
                        Vehicle_Type = record.VehicleType,
                        Registration_Center = "Main Street, Springfield.",
                        ServiceType = record.TransactionTypeName,
                        PaymentStatus = "1",
                        PaymentAmount = Convert.ToString(record.Amount),
                        EngineCapacity = record.EngineCapacity,
                    };

                    // The URL is the base setting with the method constant appended directly, so
                    // no separator is added between them.
                    var response = await _genericHttpClientHandlerService
                        .PostAsync<AutoRegVehicleDetails, VISResponse>(
                            $"{_appSettings.VISServiceUrl}{AppConstants.VISServiceMethod}",
                            request,
                            bearer,
                            null);

                    // Null means VIS gave no response — skip this record and go on with the rest
                    if (response == null)
                    {
                        logger.LogError($"VIS is down. Could not push: {request.Registration_Number}");
                        continue;
                    }

                    // VISResponseMsg holds at most 100 characters, so a longer reply is cut to fit
                    // rather than failing the batch-wide save.
                    var message = response.message?.Length > 100 ? response.message.Substring(0, 100) : response.message;

                    // A reply saying the transaction was already posted counts as success even
                    // when status is false. The check uses the full message, not the cut one, so a
                    // long reply cannot fail the comparison.
                    if (response.status || response.message == "Transaction already Posted")
                    {
                        record.IsSentToVIS = true;
                        // Uses local time; on failure this timestamp is left as it was.
                        record.SentToVISOn = DateTime.Now;
                        record.VISResponseMsg = message;
                    }
                    else
                    {
                        // The record stays unsent and keeps VIS's reply, so a later run can pick
                        // it up again.
                        record.IsSentToVIS = false;
                        record.VISResponseMsg = message;
                    }

                    // Records skipped by the null check or by an exception never reach this call
                    // and are saved unchanged.
                    _roadTaxesRecordRepository.Update(record);
                }
                catch (Exception ex)
                {
                    // The record is logged by reference number and left untouched; the loop goes
                    // on.
                    logger.LogError(ex, $"Error pushing backlog record to VIS | RefNo: {record.TransactionRefNo}");
                }
            }

            // One save covers every update in the batch, so if it throws, none of the new statuses
            // are stored.
            await _unitOfWork.SaveChangesAsync();
        }
    }
}
