/*
 * Serves price-change records. The CrudAppService base supplies the CRUD operations, and this
 * class plugs in conversion between AlteracaoPreco and its DTO through AlteracaoPrecoProjection.
 * Pesquisar adds a paged search whose request payload, read as TextoNumericoDto, carries an active
 * flag, a search text and a numeric value.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class AlteracaoPrecoAppService : CrudAppService<AlteracaoPreco, AlteracaoPrecoDto>, IAlteracaoPrecoAppService
    {
        private readonly IRepositoryRead<AlteracaoPreco> _alteracaoPrecoRepositoryRead;
        public AlteracaoPrecoAppService(IRepositoryRead<AlteracaoPreco> alteracaoPrecoRepositoryRead, IRepositoryWrite<AlteracaoPreco> alteracaoPrecoRepositoryWrite) : base(alteracaoPrecoRepositoryRead, alteracaoPrecoRepositoryWrite)
        {
            _alteracaoPrecoRepositoryRead = alteracaoPrecoRepositoryRead;
        }
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto)
        {
            // True limits the page to active records and false to inactive ones. The payload text
            // becomes the search term, and results are sorted ascending.
            var ativoSpecification = pesquisaDto.Informacao.To<TextoNumericoDto>().Ativo ? EntitySpecification<AlteracaoPreco>.Ativo() : EntitySpecification<AlteracaoPreco>.Inativo();

            var page = await _alteracaoPrecoRepositoryRead.Find(ativoSpecification, pesquisaDto.Informacao.To<TextoNumericoDto>().Texto, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho, SortType.Ascending, null);
            // Each entity on the page receives the request's numeric value through SetarValorBase.
            // Select is lazy, so this runs only when the projection enumerates the sequence, and
            // the projected items are whatever SetarValorBase returns.
            var listaAlteracaoPreco = page.Lista.Select(x=> x.SetarValorBase(((TextoNumericoDto)pesquisaDto.Informacao).Numerico));
            var lista = AlteracaoPrecoProjection.ProjectedAsCollectionDto(listaAlteracaoPreco);
            return PaginaProjection.ProjectedAsDto(page, lista);
        }
        /// <summary>
        /// These overrides let the base class convert between DTO and entity using
        /// AlteracaoPrecoProjection.
        /// </summary>
        protected override AlteracaoPreco Morfar(AlteracaoPrecoDto dto)
        {
            return AlteracaoPrecoProjection.Morfar(dto);
        }

        protected override AlteracaoPrecoDto Projetar(AlteracaoPreco objeto)
        {
            return AlteracaoPrecoProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<AlteracaoPrecoDto> Projetar(IEnumerable<AlteracaoPreco> lista)
        {
            return AlteracaoPrecoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
