/*
 * Runs the paged advanced search behind the inherited
 * FiltroAvancadoConhecimentoTransporteEletronico filter. ExecutarPesquisa builds a PesquisaDto
 * through the inherited ObterObjetoPesquisa, then calls PesquisarAvacadoAsync on TService through
 * the inherited _service.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroAvancadoConhecimentoTransporteEletronico<TDto, TService> :
        FiltroAvancadoConhecimentoTransporteEletronico
        , IEntityFiltroAvancadoConhecimentoTransporteEletronico<TDto, TService>
        where TDto : class
        where TService : IConhecimentoTransporteEletronicoModuleService
    {
        public EntityFiltroAvancadoConhecimentoTransporteEletronico(IWService service) : base(service)
        {
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            // Canal receives a lambda that is called with a TService. The awaited PaginaEntityDto
            // is returned as the IPaginaDto page.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAvacadoAsync(pesquisa));
        }
    }
}
