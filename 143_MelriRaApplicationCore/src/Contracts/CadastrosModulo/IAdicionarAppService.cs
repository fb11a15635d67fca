/*
 * Generic asynchronous add contract that returns the resulting DTO and takes no user identity.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAdicionarAppService<TDto>
    {
        Task<TDto> Adicionar(TDto dto);
    }
}
