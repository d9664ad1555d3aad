/*
 * Sends an error report to the api/errorlog endpoint without authorization and with retries.
 * Before sending, it stamps the report with URL-encoded device details and adds a tracking code if
 * the report lacks one.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;

using DeviceInfo = Xamarin.Essentials.DeviceInfo;

namespace ZalleVia.Modules
{
    public class ErrorLogService : BaseService, IErrorLogService
    {
        public Task<ServiceResult<object>> Log(ErrorLogDto log)
        {
            // Task.Run unwraps the inner post task, so the returned task finishes only when the
            // post does; the passed log is changed in place.
            return Task.Run(() =>
            {
                log.DeviceInfo = new CustomDeviceInfo()
                {
                    Manufacturer = HttpUtility.UrlEncode(DeviceInfo.Manufacturer),
                    Model = HttpUtility.UrlEncode(DeviceInfo.Model),
                    Name = HttpUtility.UrlEncode(DeviceInfo.Name),
                    Platform = HttpUtility.UrlEncode(DeviceInfo.Platform.ToString()),
                    VersionString = HttpUtility.UrlEncode(DeviceInfo.VersionString),
                };
                if (string.IsNullOrEmpty(log.TrackCode))
                {
                    log.TrackCode = RandomHelper.GenerateTrackingCode();
                }

                return new ApiCallerBuilder<object>("api/errorlog", null)
                .UseRetryPolicy()
                .DisableAuthorization()
                .PostAsync(log);
            });
        }
    }
}
