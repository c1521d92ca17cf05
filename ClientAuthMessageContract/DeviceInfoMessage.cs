/*
 * Describes one stadium device by its app role, version, machine name, MAC address and private IP,
 * all held as plain settable properties.
 */
namespace ClientAuthMessageContract
{
    public class DeviceInfoMessage
    {
        public int StadiumDeviceID { get; set; }
        public AppFunction AppFunction { get; set; }
        public string Version { get; set; }
        public string MachineName { get; set; }
        public string MacAddress { get; set; }
        public string PrivateIP { get; set; }

    }
}
