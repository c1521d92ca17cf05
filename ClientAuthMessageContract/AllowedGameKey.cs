/*
 * Holds one game key with its game date and an assigned-game flag.
 */
using System;

namespace ClientAuthMessageContract
{
    public class AllowedGameKey
    {
        public int GameKey { get; set; }
        public DateTime GameDate { get; set; }
        public bool MyAssignedGame { get; set; }
    }
}
