/*
 * Defines the tab for a romaneio of CT-e. The constructor passes fixed title and subtitle strings,
 * plus the wrapped view model, to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    public class RomaneioConhecimentoTransporteEletronicoAbaViewModel : AbaPrincipalViewModelBase
    {
        public RomaneioConhecimentoTransporteEletronicoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Romaneio de CT-e", "CT-es do romaneio", viewModel)
        {

        }
    }
}
