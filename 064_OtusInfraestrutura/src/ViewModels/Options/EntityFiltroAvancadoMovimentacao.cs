/*
 * Runs the paged search for FiltroAvancadoMovimentacao<TOrigem>. The class passes TOrigem straight
 * through to the base class, and its search step is the same as in the other advanced filters.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoMovimentacao<TDto, TService, TOrigem> :
        FiltroAvancadoMovimentacao<TOrigem>
        , IEntityFiltroAvancadoMovimentacao<TDto, TService, TOrigem>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoMovimentacao(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // PesquisarAvancadoAsync on TService receives the PesquisaDto that ObterObjetoPesquisa
            // produced for this page. The awaited result is returned as IPaginaDto.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
