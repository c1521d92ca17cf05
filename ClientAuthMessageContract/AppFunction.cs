/*
 * Lists the app roles with explicit values one to four, so the default value zero has no name.
 */
namespace ClientAuthMessageContract
{
    public enum AppFunction
    {
        GameClock = 1,
        DataInterface = 2,
        CSConsumer = 3,
        PlayerParticipation = 4
    } // End - AppFunction enum
}
