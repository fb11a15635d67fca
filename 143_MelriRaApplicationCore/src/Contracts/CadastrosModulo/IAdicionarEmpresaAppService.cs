/*
 * Company-scoped variant of the add contract, taking the caller's IUsuarioIdentity alongside the
 * DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAdicionarEmpresaAppService<TDto>
    {
        Task<TDto> Adicionar(TDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
