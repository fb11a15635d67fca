/*
 * Screen for updating an incidência. The base class does all the work, typed by the DTO, the view
 * model and the service contract; this class only passes IWService on.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class IncidenciaEncargoSocialFichaAtualizarViewModel : FichaBaseAtualizar<IncidenciaEncargoSocialDto, IncidenciaEncargoSocialViewModel, IIncidenciaEncargoSocialModuleService>
    {
        public IncidenciaEncargoSocialFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
