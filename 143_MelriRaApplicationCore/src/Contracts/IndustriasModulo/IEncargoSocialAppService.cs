/*
 * Declares a save and a read for EncargoSocialDto. Obter takes no key other than the user
 * identity, so the record returned is selected only through that identity.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IEncargoSocialAppService
    {
        Task Salvar(EncargoSocialDto dto, IUsuarioIdentity usuarioIdentity);
        Task<EncargoSocialDto> Obter(IUsuarioIdentity usuarioIdentity);
    }
}
