/*
 * Generic asynchronous update contract without a user identity, returning a DTO of the same type.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAtualizarAppService<TDto>
    {
        Task<TDto> Atualizar(TDto dto);
    }
}
