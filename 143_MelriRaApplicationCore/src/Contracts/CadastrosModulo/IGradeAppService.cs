/*
 * Builds the grade service from the CRUD, add, update, active/inactive search and reference
 * contracts.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IGradeAppService : ICrudAppService<GradeDto>, IAdicionarAppService<GradeDto>, IAtualizarAppService<GradeDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService, IReferenciaAppService<GradeDto>, IReferenciaAtualizarAppService<GradeDto>
    {
        /// <summary>
        /// Bulk operation that accepts several LinhaColunaDto items in one call and returns a
        /// sequence of the same type.
        /// </summary>
        Task<IEnumerable<LinhaColunaDto>> AdicionarLinhasColunas(IEnumerable<LinhaColunaDto> dtos); 
    }
}
