/*
 * Checks that a device registration request keeps its enum and string fields through a Json.NET
 * round trip, so sender and receiver read the same values.
 */
using ClientAuthMessageContract;
using Newtonsoft.Json;
using Xunit;

namespace ElnoTia.Tests
{
    public class ClientAuthMessageContractTests
    {
        [Fact]
        public void RegisterDeviceRequestSurvivesAJsonRoundTrip()
        {
            var sent = new RegisterDeviceRequest { AppFunction = AppFunction.DataInterface, MACAddress = "00-11-22-33-44-55", MachineName = "PRESSBOX1", OS = "Windows 10" };

            var received = JsonConvert.DeserializeObject<RegisterDeviceRequest>(JsonConvert.SerializeObject(sent));

            // The enum is compared to its named member, so a change in how it serializes shows up
            // here.
            Assert.Equal(AppFunction.DataInterface, received.AppFunction);
            Assert.Equal(sent.MACAddress, received.MACAddress);
            Assert.Equal(sent.MachineName, received.MachineName);
            Assert.Equal(sent.OS, received.OS);
        }
    }
}
