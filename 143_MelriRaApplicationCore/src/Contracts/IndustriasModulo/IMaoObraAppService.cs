/*
 * Declares a save and a read for MaoObraDto, both scoped by the caller's identity. Salvar returns
 * no value, so a caller that needs the stored state reads it back through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Industrias.MaosObra;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IMaoObraAppService
    {
        Task Salvar(MaoObraDto dto, IUsuarioIdentity usuarioIdentity);
        Task<MaoObraDto> Obter(IUsuarioIdentity usuarioIdentity);
    }
}
