/*
 * Main-data tab of the promotion form, titled PROMOÇÃO with the subtitle Dados principais,
 * wrapping the principal view model passed to it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoScanntechAbaViewModel : AbaPrincipalViewModelBase
    {
        public PromocaoScanntechAbaViewModel(IViewModelPrincipal viewModel)
            : base("PROMOÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
