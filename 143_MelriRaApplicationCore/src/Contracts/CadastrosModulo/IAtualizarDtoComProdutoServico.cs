/*
 * Takes a DTO plus the caller's identity and asynchronously returns a DTO of that type.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAtualizarDtoComProdutoServico<TDto>
    {
        Task<TDto> AtualizarDtoComProdutoServico(TDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
