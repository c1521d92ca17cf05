/*
 * Carries a device's clock reading both as a text string and as raw bytes.
 */
namespace ClientAuthMessageContract
{
    public class ClockTickMessage
    {
        public int StadiumDeviceID { get; set; }
        public string ClockString { get; set; }
        public byte[] Bytes { get; set; }
    }
}
