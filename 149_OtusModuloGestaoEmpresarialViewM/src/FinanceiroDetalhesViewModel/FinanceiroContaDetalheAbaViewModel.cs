/*
 * Passes the fixed labels "CONTAS" and "Movimentações das contas", with the given view model, to
 * the AbaViewModelBase constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroContaDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroContaDetalheAbaViewModel(IViewModelBase viewModel)
            : base("CONTAS", "Movimentações das contas", viewModel)
        {
        }
    }
}
