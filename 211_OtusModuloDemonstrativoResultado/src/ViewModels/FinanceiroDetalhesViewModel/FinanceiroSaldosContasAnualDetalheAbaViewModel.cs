/*
 * Wraps a detail view model in a tab headed "SALDO DAS CONTAS" with the subtitle "Saldo real e
 * projetado", both handed to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroSaldosContasAnualDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroSaldosContasAnualDetalheAbaViewModel(IViewModelBase viewModel)
            : base("SALDO DAS CONTAS", "Saldo real e projetado", viewModel) { }
    }
}
