/*
 * Generic contract for obtaining a TDto asynchronously with no arguments.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IReferenciaAppService<TDto>
    {
        Task<TDto> ObterDto();
    }
}
