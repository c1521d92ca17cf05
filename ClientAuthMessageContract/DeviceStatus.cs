/*
 * Lists device states; Unknown is zero and each later member counts up by one.
 */
namespace ClientAuthMessageContract
{
    public enum DeviceStatus
    {
        Unknown = 0,
        Pending,
        Active,
        Inactive,
        Rejected,
        UnableToRetrieve
    }
}
