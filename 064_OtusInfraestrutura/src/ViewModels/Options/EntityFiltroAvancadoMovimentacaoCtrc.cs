/*
 * Supplies the search step of the inherited FiltroAvancadoMovimentacaoCtrc filter. It builds the
 * page request through ObterObjetoPesquisa and awaits PesquisarAvancadoAsync on TService via
 * _service.Canal.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoMovimentacaoCtrc<TDto, TService> :
        FiltroAvancadoMovimentacaoCtrc
        , IEntityFiltroAvancadoMovimentacaoCtrc<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoMovimentacaoCtrc(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // When pagina is omitted, the search starts at page 1. The page size always comes from
            // the inherited RegistrosPorPagina.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
