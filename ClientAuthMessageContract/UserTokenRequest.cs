namespace ClientAuthMessageContract
{
    /// <summary>
    /// UserTokenRequest carries a user token, kept apart from device tokens.
    /// </summary>
    public class UserTokenRequest
    {
        public string UserToken { get; set; }
    } // End - UserTokenRequest class
}
