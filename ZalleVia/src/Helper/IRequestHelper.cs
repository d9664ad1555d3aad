/*
 * Base for typed API calls that turns request settings into a URL, a chosen HTTP client and a
 * request body. A subclass sets ApiType, RouteUrl, the parameter array, PostObject and
 * UseAuthorization. It then calls InitRequest to check connectivity, resolve the base address and
 * pick the client, calls GetContent for the body, and implements the four Internal*Async verbs
 * returning ServiceResult<TReturnType>. GetContent serializes PostObject as JSON, passes multipart
 * content through, wraps a MediaFile as one file part, or flattens an IMultiPartFormDataContent
 * object into form fields by reflection.
 */
using ZalleVia.Core.Service;
using Autofac;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalleVia.Helper
{
    public abstract class IRequestHelper<TReturnType>
    {
        private ApiParameter[] paramArray;
        /// <summary>
        /// Marker instances compared against each property's attributes in ConvertToMultipartData;
        /// GetContent creates them before flattening starts.
        /// </summary>
        private JsonIgnoreAttribute jsonIgnoreAttribute;
        private MultipartIgnore multiPartAttribute;
        private string _baseUrl;

        public abstract Task<ServiceResult<TReturnType>> InternalGetAsync();
        public abstract Task<ServiceResult<TReturnType>> InternalPostAsync();
        public abstract Task<ServiceResult<TReturnType>> InternalPutAsync();
        public abstract Task<ServiceResult<TReturnType>> InternalDeleteAsync();

        public ApiParameter[] GetParamArray() => paramArray;
        public void SetParamArray(ApiParameter[] value) => paramArray = value;

        public object PostObject { get; set; }
        public string RouteUrl { get; set; }
        protected string Params { get; set; }
        protected HttpClient Client { get; set; }
        public HttpMethod HttpMethod { get; set; }
        public HttpResponseMessage HttpResponse { get; set; }
        public string HttpResult { get; set; }
        public string BaseUrl
        {
            get
            {
                // Example: with base B, RouteUrl /r and Params a=1&b=2 this yields B/r?a=1&b=2;
                // with no Params it is just B/r.
                if (string.IsNullOrEmpty(Params))
                {
                    return _baseUrl + RouteUrl;
                }

                return _baseUrl + RouteUrl + "?" + Params;
            }
            set
            {
                _baseUrl = value;
            }
        }
        public ApiType ApiType { get; set; }

        public bool UseAuthorization { get; set; } = true;

        protected void InitRequest()
        {
            // Fails fast with InternetNotFoundException, before any client or URL work, when the
            // device reports no internet access.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                throw new InternetNotFoundException();
            }

            BaseUrl = EnvironmentManager.GetBaseUrl(ApiType);

            if (UseAuthorization)
            {
                // Authorized calls use CustomHttpClient. Calls with UseAuthorization false use the
                // unauthorized singleton, which TryAddHeader keeps free of the Authorization
                // header.
                Client = CustomHttpClient.Instance;
            }
            else
            {
                Client = UnauthorizedCustomHttpClient.Instance;
            }

            // If paramArray not null, set Params value.
            if (GetParamArray() != null && GetParamArray().Any())
            {
                // Joins each parameter's ToString with &. A null or empty array leaves Params as
                // it was.
                Params = string.Join(@"&", GetParamArray().Select(item => item.ToString()));
            }
        }

        protected HttpContent GetContent()
        {
            if (PostObject is null)
            {
                return null;
            }

            // Branch order matters. The reflection path is tried first, and ready multipart
            // content is passed through unchanged. A MediaFile becomes a single part named file,
            // and anything else is sent as UTF-8 JSON.
            if (PostObject is IMultiPartFormDataContent multiPartContent)
            {
                var storage = new MultipartFormDataContent();
                jsonIgnoreAttribute = new JsonIgnoreAttribute();
                multiPartAttribute = new MultipartIgnore();

                ConvertToMultipartData(ref storage, multiPartContent);

                return storage;
            }
            else if (PostObject is MultipartFormDataContent multipartFormDataContent)
            {
                return multipartFormDataContent;
            }
            else if (PostObject is MediaFile mediaFile)
            {
                var multipartFormData = new MultipartFormDataContent();
                multipartFormData.Add(new StreamContent(mediaFile.GetStream()), "file", Path.GetFileName(mediaFile.Path));
                return multipartFormData;
            }
            else
            {
                return new StringContent(JsonConvert.SerializeObject(PostObject), Encoding.UTF8, "application/json");
            }
        }

        /// <summary>
        /// Adds one part per non-null leaf property of data, walking nested objects and lists. Keys
        /// are built from the immediate parent name, an optional index and the property name, so
        /// only one level of prefix is kept. Properties carrying JsonIgnore or MultipartIgnore are
        /// skipped, which relies on GetContent having set the marker fields first.
        /// </summary>
        public void ConvertToMultipartData(ref MultipartFormDataContent storage, object data, string parentName = "", string index = "")
        {
            var properties = TypeDescriptor.GetProperties(data);
            foreach (PropertyDescriptor item in properties)
            {
                if (item.Attributes.Contains(jsonIgnoreAttribute)
                    || item.Attributes.Contains(multiPartAttribute))
                {
                    continue;
                }

                var curValue = item.GetValue(data);
                // For lists, value-type and string elements become Name[i] parts, e.g. Tags[0].
                // Object elements recurse with Name and i as parent and index.
                if (curValue is System.Collections.IList list)
                {
                    if (list.Count > 0)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            var element = list[i];
                            // Plain values are sent as Name[i]; the bytes of a byte array add no fields.
                            if (element is not null && list is not byte[] && (!element.GetType().IsClass || element is string))
                            {
                                // Dates are formatted with the tr-TR culture, ignoring user
                                // overrides, both here and for scalar properties below.
                                var elementValue = element is DateTime elementTime
                                    ? elementTime.ToString(new System.Globalization.CultureInfo("tr-TR", false))
                                    : element.ToString();
                                storage.Add(new StringContent(elementValue, Encoding.UTF8, "application/json"), $"{item.Name}[{i}]");
                                continue;
                            }

                            ConvertToMultipartData(ref storage, element, item.Name, i.ToString());
                        }
                    }
                }
                else if (curValue is MediaFile mediaFile)
                {
                    Stream stream;
                    try
                    {
                        // If the plugin stream cannot be opened, the file is read from its path
                        // into memory instead. Files go out as parts named images.
                        stream = mediaFile.GetStream();
                    }
                    catch (Exception)
                    {
                        var bytes = File.ReadAllBytes(mediaFile.Path);
                        stream = new MemoryStream(bytes);
                    }

                    if (stream != null)
                    {
                        storage.Add(new StreamContent(stream), "images", Path.GetFileName(mediaFile.Path));
                    }
                }
                else if (curValue is not null)
                {
                    // Non-string class values recurse with this property as the parent name and no
                    // index.
                    if (item.PropertyType.IsClass && item.PropertyType != typeof(string))
                    {
                        ConvertToMultipartData(ref storage, curValue, item.Name);
                    }
                    else
                    {
                        // Key example: parent Items, index 2 and property Price give
                        // Items[2].Price. At top level, with neither, the key is just Price.
                        var builder = new StringBuilder();

                        if (!string.IsNullOrEmpty(parentName))
                        {
                            builder.Append(parentName);
                        }

                        if (!string.IsNullOrEmpty(index))
                        {
                            builder.Append($"[{index}]");
                        }

                        if (!string.IsNullOrEmpty(builder.ToString()))
                        {
                            builder.Append(".");
                        }

                        builder.Append(item.Name);
                        var key = builder.ToString();

                        string value;

                        if (curValue is DateTime time)
                        {
                            value = time.ToString(new System.Globalization.CultureInfo("tr-TR", false));
                        }
                        else
                        {
                            value = curValue.ToString();
                        }

                        // Each scalar goes out as its own string part with an application/json
                        // media type.
                        storage.Add(new StringContent(value, Encoding.UTF8, "application/json"), key);
                    }
                }
            }
        }
    }
}
