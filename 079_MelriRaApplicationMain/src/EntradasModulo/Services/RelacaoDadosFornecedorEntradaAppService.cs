/*
 * Supplies the generic CRUD base with the conversions and the paged search it needs for
 * supplier-data relation entries. Morfar and the two Projetar overloads delegate to
 * RelacaoDadosFornecedorEntradaProjection, turning DTOs into entities and entities into DTOs.
 * Pesquisar runs a paged query through the read repository held by the base class. It then wraps
 * the projected items together with the page data in a PaginaEntityDto.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Core.Projections.EntradasProjection.RelacoesDadosFornecedorEntrada;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.EntradasModulo.Services
{
    public class RelacaoDadosFornecedorEntradaAppService : CrudAppService<RelacaoDadosFornecedorEntrada, RelacaoDadosFornecedorEntradaDto>,
        IRelacaoDadosFornecedorEntradaAppService
    {
        /// <summary>
        /// Both repositories go only to the base class, which keeps them; Pesquisar later reaches
        /// the read side through base._repositoryRead.
        /// </summary>
        public RelacaoDadosFornecedorEntradaAppService(IRepositoryRead<RelacaoDadosFornecedorEntrada> relacaoDadosFornecedorEntradaRepositoryRead, IRepositoryWrite<RelacaoDadosFornecedorEntrada> relacaoDadosFornecedorEntradaRepositoryWrite)
            : base(relacaoDadosFornecedorEntradaRepositoryRead, relacaoDadosFornecedorEntradaRepositoryWrite)
        {
        }

        protected override RelacaoDadosFornecedorEntrada Morfar(RelacaoDadosFornecedorEntradaDto dto)
        {
            return RelacaoDadosFornecedorEntradaProjection.Morfar(dto);
        }

        protected override RelacaoDadosFornecedorEntradaDto Projetar(RelacaoDadosFornecedorEntrada objeto)
        {
            return RelacaoDadosFornecedorEntradaProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<RelacaoDadosFornecedorEntradaDto> Projetar(IEnumerable<RelacaoDadosFornecedorEntrada> lista)
        {
            return RelacaoDadosFornecedorEntradaProjection.ProjectedAsCollectionDto(lista);
        }

        protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<RelacaoDadosFornecedorEntrada> specification, string informacao, short pagina, short tamanho)
        {
            // Results are left unsorted with SortType.None, and the SituacaoTributariaFornecedor
            // property is passed as the final expression argument to the repository's Find.
            var pageRelacaoDadosFornecedorEntrada = await base._repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.None, x => x.SituacaoTributariaFornecedor);

            // Only the Lista of the returned page is projected to DTOs; the page object itself is
            // handed to PaginaProjection so its paging data travels with the converted items.
            return Application.Core.Projections.PaginaProjection.ProjectedAsDto(pageRelacaoDadosFornecedorEntrada, Projetar(pageRelacaoDadosFornecedorEntrada.Lista));
        }
    }
}
