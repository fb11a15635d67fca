/*
 * Wraps a detail view model in a tab whose header is "PLANOS DE CONTA" and whose subtitle is
 * "Balancete anual", passing both strings and the view model to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroBalanceteAnualPlanosContaDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroBalanceteAnualPlanosContaDetalheAbaViewModel(IViewModelBase viewModel)
            : base("PLANOS DE CONTA", "Balancete anual", viewModel) { }
    }
}
