/*
 * Gathers numeric error category codes, builders for log description strings, and factory methods
 * that wrap a localized or fixed message in a ServiceResult for each failure case, such as lost
 * connectivity, server down or a fallback carrying a tracking code.
 */
using ZalleVia.Core.Service;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules;
using Newtonsoft.Json;
using Sentry;
using Xamarin.Forms;
using static Newtonsoft.Json.JsonConvert;

namespace ZalleVia.Modules
{
    public class ErrorLogHelper
    {
        public const int ApiError = 242400;
        public const int UnhandledException = 252500;
        public const int UnobservedTaskException = 262600;
        public const int PosError = 262700;

        /// <summary>
        /// The posted object is appended as JSON only when present: url "api/x" with an object
        /// gives "Url : api/x , PostedObject : {...}", while null gives just "Url : api/x".
        /// </summary>
        public static string GenerateErrorLogDescriptionForApi(string url, object postedObject)
        {
            if (postedObject != null)
            {
                var serializedObject = SerializeObject(postedObject);
                return "Url : " + url + " , PostedObject : " + serializedObject;
            }
            return "Url : " + url;
        }

        public static string GenerateErrorLogDescriptionForUnhandled(string message)
        {
            return "UnhandledException : " + message;
        }

        public static string GenerateErrorLogDescriptionForUnobserved(string message)
        {
            return "UnhandledException : " + message;
        }

        /// <summary>
        /// Returns an empty message with the flag argument set to true, as the refresh-token case
        /// does; the other factories pass false.
        /// </summary>
        public static ServiceResult<TReturnType> GenerateSocketClosedExceptionServiceResult<TReturnType>()
        {
            return new ServiceResult<TReturnType>(string.Empty, true);
        }


        public static ServiceResult<TReturnType> GenerateFallBackExceptionServiceResultWithoutTracking<TReturnType>()
        {
            return new ServiceResult<TReturnType>(AppResources.ErrorLogService_BeklenmedikBirHataOlustu, false);
        }
        public static ServiceResult<TReturnType> GenerateFallBackResultForRefreshTokenExpire<TReturnType>()
        {
            return new ServiceResult<TReturnType>(ZalleVia.Core.VelledorApiExceptionHandlingPolicy.RefreshTokenExpiredErrorMessage, true);
        }

        /// <summary>
        /// Inserts the tracking code into the localized format string, carries the detail text and
        /// default data, and sets IsFromFallback, which only this factory does.
        /// </summary>
        public static ServiceResult<TReturnType> GenerateFallBackExceptionServiceResult<TReturnType>(string trackingCode, string errorDetail)
        {
            return new ServiceResult<TReturnType>(string.Format(AppResources.ErrorLogService_BeklenmedikBirHataOlustu1, trackingCode), false, default, errorDetail)
            {
                IsFromFallback = true
            };
        }
        public static ServiceResult<TReturnType> GenerateServerDownExceptionServiceResult<TReturnType>()
        {
            return new ServiceResult<TReturnType>(AppResources.ErrorLogService_BeklenmedikBirHataOlustu2, false);
        }

        public static ServiceResult<TReturnType> InternetNotFoundExceptionServiceResult<TReturnType>()
        {
           return new ServiceResult<TReturnType>(AppResources.App_LutfenInternetBaglantiniziKontrol, false);
        }
    }
}
