/*
 * Defines the tab titled "Folha", subtitled "Medições, encerrantes", that shows a principal view
 * model inside a form.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class FolhaAbaViewModel : AbaPrincipalViewModelBase
    {
        public FolhaAbaViewModel(IViewModelPrincipal viewModel)
            : base("Folha", "Medições, encerrantes", viewModel)
        {
        }
    }
}
