/*
 * Passes the fixed labels "MOVIMENTOS DA CONTA" and "Créditos e débitos", with the given view
 * model, to the AbaViewModelBase constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroMovimentoContaDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroMovimentoContaDetalheAbaViewModel(IViewModelBase viewModel)
            : base("MOVIMENTOS DA CONTA", "Créditos e débitos", viewModel)
        {

        }
    }
}
