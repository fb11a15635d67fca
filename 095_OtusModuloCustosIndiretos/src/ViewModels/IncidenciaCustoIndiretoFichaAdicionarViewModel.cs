/*
 * Binds the generic add-record screen to the incidence DTO, IncidenciaCustoIndiretoViewModel and
 * the incidence module service contract, handing the IWService straight to FichaBaseAdicionar.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class IncidenciaCustoIndiretoFichaAdicionarViewModel : FichaBaseAdicionar<IncidenciaCustoIndiretoDto, IncidenciaCustoIndiretoViewModel, IIncidenciaCustoIndiretoModuleService>
    {
        public IncidenciaCustoIndiretoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
