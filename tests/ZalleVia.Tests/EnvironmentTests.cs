/*
 * Checks how EnvironmentDto builds its base URL from the API type, the environment type and the
 * channel.
 */
using ZalleVia.Helper;
using ZalleVia.Modules.Settings;
using Xunit;

namespace ZalleVia.Tests
{
    public class EnvironmentTests
    {
        [Fact]
        public void BaseUrlNamesTheEnvironmentAndChannelExceptInProduction()
        {
            // Production leaves both the environment and the channel out of the host, Beta with
            // channel 2 prefixes both, and Alpha with channel 0 prefixes only the environment
            // name.
            Assert.Equal("https://managerapi.velledor.example/", new EnvironmentDto { ApiType = ApiType.Manager, Type = EnvironmentType.Production, Channel = 2 }.BaseUrl);
            Assert.Equal("https://beta2-account.velledor.example/", new EnvironmentDto { ApiType = ApiType.Account, Type = EnvironmentType.Beta, Channel = 2 }.BaseUrl);
            Assert.Equal("https://alpha-managerapi.velledor.example/", new EnvironmentDto { ApiType = ApiType.Manager, Type = EnvironmentType.Alpha, Channel = 0 }.BaseUrl);
        }
    }
}
