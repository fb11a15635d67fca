/*
 * A tab view model titled QUITAÇÃO. Its subtitle comes from the wrapped view model: "Recebimento
 * de parcelas" for a receipt view model, otherwise "Pagamento de parcelas".
 */
namespace Otus.Modulo.Quitacoes.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class QuitacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public QuitacaoAbaViewModel(IViewModelPrincipal viewModel) : base("QUITAÇÃO", viewModel.Is<QuitacaoRecebimentoViewModel>() ? "Recebimento de parcelas" : "Pagamento de parcelas", viewModel)
        {
        }
    }
}
