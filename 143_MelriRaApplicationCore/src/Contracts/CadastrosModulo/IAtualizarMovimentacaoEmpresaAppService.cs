/*
 * Movement update contract with the Async suffix, taking the DTO and the caller's
 * IUsuarioIdentity.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAtualizarMovimentacaoEmpresaAppService<TDto>
    {
        Task<TDto> AtualizarAsync(TDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
