/*
 * Provides create, read, update and delete operations for conversion factors by specializing a
 * generic base service that receives the read and write repositories. The overrides convert
 * between FatorConversaoDto and the FatorConversao entity through FatorConversaoProjection. The
 * search override asks the read repository for one page of results ordered by the Fator value,
 * then wraps the converted rows into a page DTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class FatorConversaoAppService : CrudAppService<FatorConversao, FatorConversaoDto>, IFatorConversaoAppService
    {
        public FatorConversaoAppService(IRepositoryRead<FatorConversao> fatorConversaoRepositoryRead, IRepositoryWrite<FatorConversao> fatorConversaoRepositoryWrite)
            : base(fatorConversaoRepositoryRead, fatorConversaoRepositoryWrite)
        {
          
        }

        protected override FatorConversao Morfar(FatorConversaoDto dto)
        {
            return FatorConversaoProjection.Morfar(dto);
        }

        protected override FatorConversaoDto Projetar(FatorConversao objeto)
        {
            return FatorConversaoProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<FatorConversaoDto> Projetar(IEnumerable<FatorConversao> lista)
        {
            return FatorConversaoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Ordering is fixed to x =&gt; x.Fator whatever the caller passes. The page metadata and
        /// the rows, converted by the collection overload of Projetar, both come from the same
        /// repository result, so they always describe the same page.
        /// </summary>
        protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<FatorConversao> specification, string informacao, short pagina, short tamanho)
        {
            var page = await _repositoryRead.Find(specification, informacao, pagina, tamanho, ordenarPor: x => x.Fator);

            return PaginaProjection.ProjectedAsDto(page, Projetar(page.Lista));
        }
    }
}
