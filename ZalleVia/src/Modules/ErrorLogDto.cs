/*
 * Describes one error report: plain fields are serialized as they are, while the raw exceptions,
 * posted object and HTTP response are marked ignored and exposed instead through computed
 * properties that turn them into JSON when read. Each computed getter ignores reference loops and
 * catches any serialization failure. On failure it writes the error to the console and returns a
 * fixed fallback text, so reading the report never throws from serialization.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace ZalleVia.Modules
{
    public class ErrorLogDto
    {
        public int ErrorCode { get; set; }
        public string TrackCode { get; set; }
        public bool IsDebug { get; set; }
        public string Url { get; set; }
        public string HttpMethod { get; set; }
        public bool IsApiRequestError { get; set; }
        [JsonIgnore]
        public List<Exception> Exceptions { get; set; }
        public CustomDeviceInfo DeviceInfo { get; set; }
        [JsonIgnore]
        public object PostObject { get; set; }
        [JsonIgnore]
        public string HttpResultString { get; set; }
        [JsonIgnore]
        public HttpResponseMessage HttpResponse { get; set; }

        /// <summary>
        /// Serializes the exception list, or yields an empty string when it is null, then keeps at
        /// most the first 4000 characters; a 5000-character JSON becomes its first 4000.
        /// </summary>
        public object ExceptionsText
        {
            get
            {
                try
                {
                    var response = Exceptions != null ? JsonConvert.SerializeObject(Exceptions, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }) : string.Empty;
                    return response.Length >= 4000 ? response.Substring(0, 4000) : response;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    return "Unhandled Exception Error Json Parse";
                }
            }
        }
        /// <summary>
        /// Same rule for the posted request body: null gives an empty string and longer JSON is cut
        /// to 4000 characters.
        /// </summary>
        public string PostedData
        {
            get
            {
                try
                {
                    var response = PostObject != null ? JsonConvert.SerializeObject(PostObject, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }) : string.Empty;
                    return response.Length >= 4000 ? response.Substring(0, 4000) : response;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    return "Unhandled Exception Error Json Parse";
                }
            }
        }

        /// <summary>
        /// Combines the raw response text, or a null marker, with the serialized response message;
        /// no length limit applies here.
        /// </summary>
        public string HttpResult
        {
            get
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.Append("HTTP RESULT STRING :");
                    sb.Append(Environment.NewLine);
                    sb.Append(HttpResultString ?? "HttpResultString is null.");

                    sb.Append("HTTP RESPONSE :");
                    sb.Append(HttpResponse != null ? JsonConvert.SerializeObject(HttpResponse, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }) : "HttpResponse is null");

                    return sb.ToString();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    return "Unhandled Exception Error Json Parse";
                }
            }
        }
    }

}
