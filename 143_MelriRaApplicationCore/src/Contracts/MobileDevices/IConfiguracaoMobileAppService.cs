/*
 * Declares one async read of ConfiguracaoMobileDto, wrapped in ApiData and selected by the
 * caller's IUsuarioIdentity.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IConfiguracaoMobileAppService
    {
        Task<ApiData<ConfiguracaoMobileDto>> Obter(IUsuarioIdentity usuarioIdentity);
    }
}
