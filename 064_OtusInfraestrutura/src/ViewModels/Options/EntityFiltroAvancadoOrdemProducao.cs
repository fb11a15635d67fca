/*
 * Adds the paged search to the inherited FiltroAvancadoOrdemProducao filter. It turns the
 * requested page into a PesquisaDto and awaits PesquisarAvancadoAsync on TService through the
 * inherited _service.Canal.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoOrdemProducao<TDto, TService> :
        FiltroAvancadoOrdemProducao
        , IEntityFiltroAvancadoOrdemProducao<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoOrdemProducao(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // TService must implement IPesquisaAvancadaService; that constraint is what lets the
            // lambda call PesquisarAvancadoAsync.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
