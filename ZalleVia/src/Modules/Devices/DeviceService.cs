/*
 * Wraps the device-maintenance web API in one task-returning method per call, all rooted at a
 * single base path. Each method builds a fresh ApiCallerBuilder for its URL, turns on the fallback
 * and retry policies, and sends either a GET with query parameters or a POST with a body. The
 * result comes back as a ServiceResult of the expected type. The methods share no state beyond the
 * base path constant, so they can be called in any order.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Fault.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;

namespace ZalleVia.Modules.Devices
{
    public class DeviceService : IDeviceService
    {
        /// <summary>
        /// Has no trailing slash, so each path is joined straight onto it: "group" gives
        /// "api/maintenance/devicegroup", while "/update" gives "api/maintenance/device/update".
        /// </summary>
        private const string endPoint = "api/maintenance/device";

        public Task<ServiceResult<List<DeviceDto>>> GetDevices()
        {
            // The request is built and awaited inside Task.Run, so it starts on a thread-pool
            // thread and the caller awaits the returned task. Both policies are set before the
            // verb call.
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<DeviceDto>>(endPoint)
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetDeviceGroups()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>($"{endPoint}group")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// The page number defaults to 0 and is sent as its string form. This call asks for version
        /// 1.2, while the type list below asks for 1.1.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetDeviceBrands(string searchText, int page = 0)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>($"{endPoint}brand/list")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("searchText", searchText),
                              new ApiParameter("page", page.ToString()),
                              new ApiParameter("api-version", "1.2"));
            });
        }

        /// <summary>
        /// Passes no parameters, so unlike the other GETs no api-version value is sent by this
        /// method.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetDeviceStatuses()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>($"{endPoint}Status")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetDeviceTypes(string searchText, int page = 0)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>($"{endPoint}Type/list")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("searchText", searchText),
                              new ApiParameter("page", page.ToString()),
                              new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<DeviceDetailDto>> GetDeviceDetail(string externalId)
        {
            return Task.Run(async () =>
            {
                // The id is placed straight into the path: for externalId "A1" the path becomes
                // "api/maintenance/devicev2/A1".
                return await new ApiCallerBuilder<DeviceDetailDto>($"{endPoint}v2/{externalId}")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.2"));
            });
        }

        public Task<ServiceResult<string>> CheckDeviceForQr(string qrData)
        {
            return Task.Run(async () =>
            {
                // The raw QR text is URL-encoded here before it is handed on as the externalId
                // query parameter.
                return await new ApiCallerBuilder<string>($"{endPoint}/externalId")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("externalId", HttpUtility.UrlEncode(qrData)),
                              new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<string>> CheckDeviceForNfc(NfcTagDto nfcTag)
        {
            return Task.Run(async () =>
            {
                // The POST methods put api-version in the URL itself rather than as a parameter.
                // The body is an anonymous object that renames the tag fields to the names sent to
                // the server.
                return await new ApiCallerBuilder<string>($"{endPoint}?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(new
                    {
                        externalId = nfcTag.DeviceGuid,
                        deviceTagType = nfcTag.Type,
                        tagSignature = nfcTag.TagSignature
                    });
            });
        }

        public Task<ServiceResult<string>> CreateDevice(DeviceCreateDto device)
        {
            return Task.Run(async () =>
            {
                // Create and update both wrap the DTO in MultipartDeviceCreateDto before posting
                // it. They differ only in path and version, 1.4 here and 1.2 for update.
                var multipartDevice = new MultipartDeviceCreateDto(device);

                return await new ApiCallerBuilder<string>($"{endPoint}create?api-version=1.4")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(multipartDevice);
            });
        }

        public Task<ServiceResult<string>> UpdateDevice(DeviceCreateDto device)
        {
            return Task.Run(async () =>
            {
                var multipartDevice = new MultipartDeviceCreateDto(device);

                return await new ApiCallerBuilder<string>($"{endPoint}/update?api-version=1.2")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(multipartDevice);
            });
        }

        public Task<ServiceResult<string>> DeleteDevice(string externalId)
        {
            return Task.Run(async () =>
            {
                // Deletion is a POST with no body. The device is named only by the externalId
                // placed in the path.
                return await new ApiCallerBuilder<string>($"{endPoint}/delete/{externalId}?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync();
            });
        }
    }
}
