/*
 * Company-scoped update contract that passes the caller's IUsuarioIdentity along with the DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAtualizarEmpresaAppService<TDto>
    {
        Task<TDto> Atualizar(TDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
