/*
 * Tab wrapper that shows a detail view model under the caption "BOLETOS", described as the list of
 * boletos for remittance.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class BoletoPossivelRemessaDetalheAbaViewModel : AbaViewModelBase
    {
        public BoletoPossivelRemessaDetalheAbaViewModel(IViewModelBase viewModel) 
            : base("BOLETOS", "Lista de boletos para remessa", viewModel)
        {
        }
    }
}
