/*
 * Declares a generic search contract that adds a single-item lookup and unpaged active and
 * inactive searches to the add and update contracts for the same TDto.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPesquisaAppService<TDto> : IAdicionarAppService<TDto>, IAtualizarAppService<TDto>
    {
        Task<TDto> ObterPorCodigoUnico(string referencia);
        Task<IEnumerable<TDto>> PesquisarAtivos(string informacao);
        Task<IEnumerable<TDto>> PesquisarInativos(string informacao);
    }
}
