/*
 * Declares mobile authentication. Autenticar returns a string token wrapped in ApiData, and
 * CheckCredentials and LogOff both take such a token string.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IAuthAppService
    {
        Task<ApiData<string>> Autenticar(IdentityMobileDto identity);

        IdentityMobileDto CheckCredentials(string token);

        ApiData<bool> LogOff(string token);
    }
}
