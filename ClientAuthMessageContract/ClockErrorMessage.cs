/*
 * Reports an error string for a stadium device, along with its URL and its test-mode and
 * manual-connection flags.
 */
namespace ClientAuthMessageContract
{
    public class ClockErrorMessage
    {
        public int StadiumDeviceID { get; set; }
        public string URL { get; set; }
        public bool TestMode { get; set; }
        public bool ManualConnection { get; set; }
        public string ErrorMessage { get; set; }
    }
}
