namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication
{
    /// <summary>
    /// The answer to a token request: the access token, its type, the refresh token and the seconds it lasts.
    /// </summary>
    public class Token
    {
        public string accessToken { get; set; }

        public string type { get; set; }

        public string refreshToken { get; set; }

        public int expiresIn { get; set; }
    }
}
