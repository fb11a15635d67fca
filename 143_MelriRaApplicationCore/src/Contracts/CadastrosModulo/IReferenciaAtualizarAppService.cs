/*
 * Generic contract whose single member takes a DTO and asynchronously returns a DTO of the same
 * type, without any user identity.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IReferenciaAtualizarAppService<TDto>
    {
        Task<TDto> PreencherDto(TDto dto);
    }
}
