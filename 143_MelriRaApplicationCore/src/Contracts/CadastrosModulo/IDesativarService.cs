/*
 * Generic contract with a single asynchronous Desativar that takes and returns the same DTO type.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IDesativarService<TDto>
    {
        Task<TDto> Desativar(TDto dto);
    }
}
