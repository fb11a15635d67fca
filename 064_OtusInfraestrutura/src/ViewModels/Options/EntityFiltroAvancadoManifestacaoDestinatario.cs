/*
 * Adds the paged search step to the inherited FiltroAvancadoManifestacaoDestinatario filter. Each
 * call rebuilds the PesquisaDto from the filter's current state and awaits TService's
 * PesquisarAvancadoAsync through _service.Canal.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoManifestacaoDestinatario<TDto, TService> :
        FiltroAvancadoManifestacaoDestinatario
        , IEntityFiltroAvancadoManifestacaoDestinatario<TDto, TService>
        where TDto : class
        where TService : IPesquisaAvancadaService
    {
        public EntityFiltroAvancadoManifestacaoDestinatario(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // The awaited PaginaEntityDto comes back as IPaginaDto, so callers only see the page
            // interface.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvancadoAsync(pesquisa));
        }
    }
}
