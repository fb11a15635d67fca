/*
 * Variant of IReferenciaAtualizarAppService whose single method also receives the caller's
 * IUsuarioIdentity, placed before the DTO.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IReferenciaAtualizarEmpresaAppService<TDto>
    {
        Task<TDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, TDto dto);
    }
}
