/*
 * Declares one async read of MesaContaMobileDto, selected by the long numeroMesaConta and the
 * caller's identity.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IMesaContaMobileAppService
    {
        Task<ApiData<MesaContaMobileDto>> Obter(long numeroMesaConta, IUsuarioIdentity usuarioIdentity);
    }
}
