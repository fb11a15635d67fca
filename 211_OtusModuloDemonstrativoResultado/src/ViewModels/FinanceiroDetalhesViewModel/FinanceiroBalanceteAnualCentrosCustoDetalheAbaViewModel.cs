/*
 * Wraps a view model in a tab labelled "CENTROS DE CUSTO" and "Balancete anual" by passing both
 * labels to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroBalanceteAnualCentrosCustoDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroBalanceteAnualCentrosCustoDetalheAbaViewModel(IViewModelBase viewModel) : base("CENTROS DE CUSTO", "Balancete anual", viewModel)
        {
        }
    }
}
