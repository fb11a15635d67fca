/*
 * Tab wrapper that shows a detail view model under the caption "LIQUIDADOS/BAIXADOS", with a
 * subtitle describing it as a consultation list.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class BoletoImprovavelRemessaDetalheAbaViewModel : AbaViewModelBase
    {
        public BoletoImprovavelRemessaDetalheAbaViewModel(IViewModelBase viewModel)
            :base("LIQUIDADOS/BAIXADOS", "Lista de boletos para consulta", viewModel)
        {
        }
    }
}
