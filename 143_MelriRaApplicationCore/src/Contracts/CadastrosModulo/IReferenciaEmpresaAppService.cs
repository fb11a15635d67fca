/*
 * Variant of IReferenciaAppService whose ObterDto takes the caller's IUsuarioIdentity. A class
 * implementing both provides two overloads.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IReferenciaEmpresaAppService<TDto>
    {
        Task<TDto> ObterDto(IUsuarioIdentity usuarioIdentity);
    }
}
