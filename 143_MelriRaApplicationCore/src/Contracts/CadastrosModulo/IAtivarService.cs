/*
 * Generic asynchronous activate contract that returns a DTO of the input type.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAtivarService<TDto>
    {
        Task<TDto> Ativar(TDto dto);
    }
}
