/*
 * Defines the update-incidence screen. Editing and saving come from FichaBaseAtualizar, typed over
 * IncidenciaCustoDto, its view model and the incidence module service.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Custos.ViewModels
{
    public class IncidenciaCustoFichaAtualizarViewModel : FichaBaseAtualizar<IncidenciaCustoDto, IncidenciaCustoViewModel, IIncidenciaCustoModuleService>
    {
        public IncidenciaCustoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
