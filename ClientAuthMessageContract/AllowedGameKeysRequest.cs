/*
 * A request that pairs a device token with a season, a season-type string and a week number.
 */
namespace ClientAuthMessageContract
{
    public class AllowedGameKeysRequest
    {
        public string DeviceToken { get; set; }
        
        public int Season { get; set; }
        
        public string SeasonType { get; set; }

        public int Week { get; set; }
    }
}
