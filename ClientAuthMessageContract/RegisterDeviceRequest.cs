/*
 * Extends StadiumDevice with the app role, MAC address, machine name and OS that a registration
 * request needs.
 */
namespace ClientAuthMessageContract
{
    public class RegisterDeviceRequest : StadiumDevice
    {
        #region properties

        public AppFunction AppFunction { get; set; }

        public string MACAddress { get; set; }

        public string MachineName { get; set; }

        public string OS { get; set; }

        #endregion properties
    }
}
