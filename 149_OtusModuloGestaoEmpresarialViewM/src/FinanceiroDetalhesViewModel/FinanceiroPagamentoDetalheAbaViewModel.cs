/*
 * Passes the fixed labels "PAGAMENTOS" and "Lista de pagamentos", with the given view model, to
 * the AbaViewModelBase constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroPagamentoDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroPagamentoDetalheAbaViewModel(IViewModelBase viewModel)
            : base("PAGAMENTOS", "Lista de pagamentos", viewModel)
        {
        }
    }
}
