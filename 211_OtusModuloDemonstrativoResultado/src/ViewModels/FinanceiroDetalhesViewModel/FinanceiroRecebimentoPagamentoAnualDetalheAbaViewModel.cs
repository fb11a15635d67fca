/*
 * Wraps a detail view model in a tab headed "RECEBER/PAGAR" with the subtitle "Valor a
 * receber/pagar e atrasadas", both handed to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class FinanceiroRecebimentoPagamentoAnualDetalheAbaViewModel : AbaViewModelBase
    {
        public FinanceiroRecebimentoPagamentoAnualDetalheAbaViewModel(IViewModelBase viewModel)
            : base("RECEBER/PAGAR", "Valor a receber/pagar e atrasadas", viewModel) { }
    }
}
