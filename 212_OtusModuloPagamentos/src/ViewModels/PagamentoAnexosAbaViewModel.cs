/*
 * A tab view model adding no behaviour: it only hands fixed captions and the principal view model
 * to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentoAnexosAbaViewModel : AbaPrincipalViewModelBase
    {
        public PagamentoAnexosAbaViewModel(IViewModelPrincipal viewModel)
            : base("ANEXOS PAGAMENTO", "Anexos do pagamento", viewModel)
        {
        }
    }
}
