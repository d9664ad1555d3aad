/*
 * Holds one logged HTTP request with its URL, timing and status, and flags it as long from its
 * response time.
 */
using System;
using System.Net.Http;

namespace ZalleVia.Modules.RequestLog
{
    public class RequestLog
    {       
        public string Url { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
        public double ResponseTime { get; set; }
        public HttpRequestMessage Request { get; set; }
        public string HttpStatusCode { get; set; }
        /// <summary>
        /// Strictly greater than 0.5: a ResponseTime of 0.5 is not long, but 0.51 is.
        /// </summary>
        public bool IsLongRequest { get { return ResponseTime > 0.5; } }
    }
}
