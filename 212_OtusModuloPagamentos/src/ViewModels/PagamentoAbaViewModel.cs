/*
 * Main tab of a payment form, wrapping a payment view model and passing a fixed tab key and
 * caption to the shared tab base class.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Resources.String;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public PagamentoAbaViewModel(IViewModelPrincipal viewModel) : base("PAGAR", "Lançamento de contas à pagar", viewModel)
        {
        }
    }
}
