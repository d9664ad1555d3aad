using System.Linq;
using ZalleVia.Modules;
using Xunit;

namespace ZalleVia.Tests
{
    public class TrackingCodeTests
    {
        [Fact]
        public void TrackingCodeIsTwoCapitalsThenSixDigits()
        {
            for (int i = 0; i < 200; i++)
            {
                var code = RandomHelper.GenerateTrackingCode();
                Assert.Equal(8, code.Length);
                Assert.All(code.Take(2), c => Assert.InRange(c, 'A', 'Y'));
                Assert.All(code.Skip(2), c => Assert.InRange(c, '0', '8'));
            }
        }
    }
}
