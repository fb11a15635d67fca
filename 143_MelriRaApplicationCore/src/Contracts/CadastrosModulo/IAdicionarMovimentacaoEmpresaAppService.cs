/*
 * Add contract for movements, with the Async suffix, taking the caller's IUsuarioIdentity
 * alongside the DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAdicionarMovimentacaoEmpresaAppService<TDto>
    {
        Task<TDto> AdicionarAsync(TDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
