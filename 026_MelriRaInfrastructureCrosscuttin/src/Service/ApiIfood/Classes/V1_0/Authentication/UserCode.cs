namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication
{
    /// <summary>
    /// The answer to a user-code request: the code, the address where the merchant authorizes it and the verifier to send with the authorization code later.
    /// </summary>
    public class UserCode
    {
        public string userCode { get; set; }

        public string authorizationCodeVerifier { get; set; }

        public string verificationUrl { get; set; }

        public string verificationUrlComplete { get; set; }

        public int expiresIn { get; set; }
    }
}
