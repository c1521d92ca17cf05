/*
 * Carries a username and password pair and has no behavior of its own.
 */
namespace ClientAuthMessageContract
{
    public class AuthenticateRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
