/*
 * A request that names one stadium device by its integer ID.
 */
namespace ClientAuthMessageContract
{
    public class DeviceInfoRequest
    {
        public int StadiumDeviceId { get; set; }
    }
}
