/*
 * The main tab with the "PERCENTUAL" title and its subtitle, wrapping the principal view model for
 * a percentual.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualReformaTributariaAbaViewModel : AbaPrincipalViewModelBase
    {
        public PercentualReformaTributariaAbaViewModel(IViewModelPrincipal viewModel)
            : base("PERCENTUAL", "CFOP, Classificação", viewModel)
        {
        }
    }
}
