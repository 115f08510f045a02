using System;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// Reply to a Facebook login: the account the Facebook user is tied to, with its name and coins.
    /// </summary>
    public class FacebookLoginResponse
    {
        public Guid UserId { get; set; }

        public string Nickname { get; set; }

        public int Coins { get; set; }
    }
}
