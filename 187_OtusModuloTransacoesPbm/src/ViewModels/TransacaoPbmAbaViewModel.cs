/*
 * Main tab of the PBM transaction form, created with two fixed captions and the view model that
 * the tab shows.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TransacoesPbm.ViewModels
{
    public class TransacaoPbmAbaViewModel : AbaPrincipalViewModelBase
    {
        public TransacaoPbmAbaViewModel(IViewModelPrincipal viewModel) 
            : base("Transações PBM", "Gerar parcela convênio", viewModel)
        {
        }
    }
}
