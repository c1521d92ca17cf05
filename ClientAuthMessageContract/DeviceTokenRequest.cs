/*
 * A request that carries only a device token string.
 */
namespace ClientAuthMessageContract
{
    public class DeviceTokenRequest
    {
        public string DeviceToken { get; set; }
    }
}
