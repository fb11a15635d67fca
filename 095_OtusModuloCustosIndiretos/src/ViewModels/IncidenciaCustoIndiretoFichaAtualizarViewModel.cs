/*
 * Binds the generic update-record screen to the incidence DTO, IncidenciaCustoIndiretoViewModel
 * and the incidence module service contract, handing the IWService straight to FichaBaseAtualizar.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class IncidenciaCustoIndiretoFichaAtualizarViewModel : FichaBaseAtualizar<IncidenciaCustoIndiretoDto, IncidenciaCustoIndiretoViewModel, IIncidenciaCustoIndiretoModuleService>
    {
        public IncidenciaCustoIndiretoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
