/*
 * Passes the fixed labels "RECEBIMENTOS" and "Lista de recebimentos", with the given view model,
 * to the AbaViewModelBase constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroRecebimentoDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroRecebimentoDetalheAbaViewModel(IViewModelBase viewModel)
            : base("RECEBIMENTOS", "Lista de recebimentos", viewModel)
        {
        }
    }
}
