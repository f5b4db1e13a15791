using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Device.Tests
{
    public class DeviceTests
    {
        [Fact]
        public async Task NewUserWalksFromWalkthroughToLogin()
        {
            var server = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await server.StartAsync();
            Environment.SetEnvironmentVariable("TALBETO_API_URL", server.Urls.First() + "/api");
            Environment.SetEnvironmentVariable("TALBETO_DATA_DIR", Directory.CreateTempSubdirectory().FullName);
            var device = new Device();

            Assert.Contains("== WalkthroughParentViewModel", device.Boot());
            Assert.Contains("== SignUpLandingViewModel", device.Execute("run GotoLandingViewModelCommand"));
            Assert.Contains("Unknown command 'fly'", device.Execute("fly"));
            Assert.Contains("No property 'Nothing'", device.Execute("set Nothing 1"));
            Assert.Contains("== LoginViewModel", device.Execute("run ShowSignInViewModelCommand"));
        }
    }
}
