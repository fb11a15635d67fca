/*
 * Gives the inherited FiltroAvancadoManifestacaoDestinatarioCte filter its search. The selected
 * page and inherited RegistrosPorPagina become a PesquisaDto, which TService's
 * PesquisarAvancadoAsync receives through the inherited _service.Canal.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoManifestacaoDestinatarioCte<TDto, TService> :
        FiltroAvancadoManifestacaoDestinatarioCte
        , IEntityFiltroAvancadoManifestacaoDestinatarioCte<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoManifestacaoDestinatarioCte(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // The search object is built before Canal runs, so the lambda captures its values at
            // the moment of the call.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
