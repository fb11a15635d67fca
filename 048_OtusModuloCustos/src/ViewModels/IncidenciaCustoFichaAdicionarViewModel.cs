/*
 * Defines the add-incidence screen. All load and save behaviour comes from FichaBaseAdicionar,
 * typed over IncidenciaCustoDto, its view model and the incidence module service.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Custos.ViewModels
{
    public class IncidenciaCustoFichaAdicionarViewModel : FichaBaseAdicionar<IncidenciaCustoDto, IncidenciaCustoViewModel, IIncidenciaCustoModuleService>
    {
        public IncidenciaCustoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
