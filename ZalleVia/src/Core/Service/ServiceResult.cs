using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace ZalleVia.Core.Service
{
    /// <summary>
    /// Outcome of a service call. BaseViewModel.ControlServiceResult sends a failed one to an
    /// error popup: IsFromFallback offers feedback with ErrorDetail, otherwise Message is shown.
    /// </summary>
    public class ServiceResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string ErrorDetail { get; set; }
        public bool IsFromFallback { get; set; }

        public ServiceResult()
        {
        }

        public ServiceResult(string message, bool success, string errorDetail = null)
        {
            Message = message;
            Success = success;
            ErrorDetail = errorDetail;
        }
    }

    /// <summary>
    /// The manager API envelope {Success, Data, Message, Action}. ResponseHeaders is set only by
    /// the account API helper and is never cached.
    /// </summary>
    public class ServiceResult<T> : ServiceResult
    {
        public T Data { get; set; }
        public string Action { get; set; }

        [JsonIgnore]
        public HttpResponseHeaders ResponseHeaders { get; set; }

        public ServiceResult()
        {
        }

        public ServiceResult(string message, bool success) : base(message, success)
        {
        }

        public ServiceResult(string message, bool success, T data, string errorDetail) : base(message, success, errorDetail)
        {
            Data = data;
        }
    }
}
