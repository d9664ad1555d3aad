/*
 * Describes a target environment by channel, environment type and API type, and derives that API's
 * base URL from their descriptions; the two derived properties are left out of JSON.
 */
using ZalleVia.Helper;
using ZalleVia.Utility;
using Newtonsoft.Json;
namespace ZalleVia.Modules.Settings
{
    public class EnvironmentDto
    {
        public int Channel { get; set; }

        public EnvironmentType Type { get; set; }

        public ApiType ApiType { get; set; }

        public string ApiTypeName { get; set; }

        [JsonIgnore]
        public string BaseUrl => GetBaseUrl();

        [JsonIgnore]
        public string DisplayApiTypeName => ApiTypeName + " Base Url";

        private string GetBaseUrl()
        {
            var environment = Type.GetDescription();
            var channel = Channel > 0 && Type != EnvironmentType.Production ? Channel.ToString() : string.Empty;
            var apiGatewayName = ApiType.GetDescription();
            var hypen = Type != EnvironmentType.Production ? "-" : string.Empty;

            return $"https://{environment}{channel}{hypen}{apiGatewayName}.velledor.example/";
        }
    }
}
