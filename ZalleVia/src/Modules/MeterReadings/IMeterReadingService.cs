/*
 * Declares the asynchronous meter reading contract: a paged search, a single reading by external
 * id, and create, update and delete. Each member wraps its payload in a ServiceResult.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.MeterReadings.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.MeterReadings
{
    public interface IMeterReadingService
    {
        Task<ServiceResult<List<MeterReadingDto>>> GetMeterReadings(string searchText, int pageNumber = 0);
        Task<ServiceResult<MeterReadingDetailDto>> GetMeterReading(string externalId);
        /// <summary>
        /// Meters are listed for one apartment external id, as key-value pairs.
        /// </summary>
        Task<ServiceResult<List<KeyValueDto>>> GetMeters(string apartmentExternalId);
        Task<ServiceResult<object>> CreateMeterReading(MeterReadingDetailDto meterReading);
        Task<ServiceResult<object>> UpdateMeterReading(MeterReadingDetailDto meterReading);
        Task<ServiceResult<object>> DeleteMeterReading(string externalId);
    }
}
