using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Authentication
{
    /// <summary>
    /// Renews a merchant's access token with its refresh token and answers the new credentials.
    /// </summary>
    public class AuthenticationService
    {
        public async Task<Credentials> AuthenticationRequest(string merchantId, Credentials credentials)
        {
            using (var api = new ApiIfood(credentials, null))
            {
                await api.RenovarTokenAsync().ConfigureAwait(false);

                return api.Credentials;
            }
        }
    }
}
