/*
 * Gives the inherited FiltroAvancadoGestaoContrato filter its paged search by sending the filter's
 * search object to PesquisarAvancadoAsync.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoGestaoContrato<TDto, TService> :
        FiltroAvancadoGestaoContrato
        , IEntityFiltroAvancadoGestaoContrato<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoGestaoContrato(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // The page number (1 when omitted) and the inherited RegistrosPorPagina go into
            // ObterObjetoPesquisa. The where clause limits TService to IPesquisaAvancadaService,
            // which is what lets the lambda call PesquisarAvancadoAsync.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
