/*
 * Gives the inherited FiltroAvancadoOrdemDesmontagem filter its paged search. The current filter
 * state becomes a PesquisaDto, and TService's PesquisarAvancadoAsync returns the page through
 * _service.Canal.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoOrdemDesmontagem<TDto, TService> :
        FiltroAvancadoOrdemDesmontagem
        , IEntityFiltroAvancadoOrdemDesmontagem<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoOrdemDesmontagem(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // The awaited PaginaEntityDto is passed back as the IPaginaDto that the base class
            // expects.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
