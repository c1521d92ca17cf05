namespace ClientAuthMessageContract
{
    /// <summary>
    /// Base of RegisterDeviceRequest; no line of the project reads a member of it yet.
    /// </summary>
    public class StadiumDevice
    {
    }
}
