/*
 * Wraps the meter reading HTTP endpoints as asynchronous calls that each return a ServiceResult.
 * Every method builds a fresh ApiCallerBuilder for its route, applies the fallback policy and then
 * the retry policy, and sends one request, with the whole chain run through Task.Run so callers
 * get a thread-pool task. No state is kept between calls. Reads pass the api-version as a
 * parameter, while writes put it in the route's query string.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.MeterReadings.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.MeterReadings
{
    public class MeterReadingService : IMeterReadingService
    {
        /// <summary>
        /// Pages through readings matching searchText; pageNumber defaults to 0 and is sent as its
        /// decimal string, so page 2 goes out as "2".
        /// </summary>
        public Task<ServiceResult<List<MeterReadingDto>>> GetMeterReadings(string searchText, int pageNumber = 0)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<MeterReadingDto>>("api/meter/reading")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("text", searchText),
                        new ApiParameter("page", pageNumber.ToString()),
                        new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// Fetches one apartment's meters as key-value pairs, with the apartment id appended as the
        /// last route segment, so "A1" gives "api/meter/A1".
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetMeters(string apartmentExternalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>("api/meter/" + apartmentExternalId)
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<MeterReadingDetailDto>> GetMeterReading(string externalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<MeterReadingDetailDto>("api/meter/reading/" + externalId)
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(
                        new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<object>> CreateMeterReading(MeterReadingDetailDto meterReading)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>($"api/meter/reading?api-version=1.1")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .PostAsync<MeterReadingDetailDto>(meterReading);
            });
        }

        /// <summary>
        /// The target route comes from meterReading.ExternalId, so the DTO must carry the id of the
        /// reading to replace, and the same object is sent as the PUT body.
        /// </summary>
        public Task<ServiceResult<object>> UpdateMeterReading(MeterReadingDetailDto meterReading)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>("api/meter/reading/" + meterReading.ExternalId + "?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync<MeterReadingDetailDto>(meterReading);
            });
        }

        public Task<ServiceResult<object>> DeleteMeterReading(string externalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>("api/meter/reading/" + externalId + "?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .DeleteAsync();
            });
        }
    }
}
