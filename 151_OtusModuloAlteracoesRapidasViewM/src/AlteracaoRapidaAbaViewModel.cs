/*
 * Defines the quick-change form's single tab, titled "Alteração rápida" / "Dados principais",
 * wrapping the view model passed in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels
{
    public class AlteracaoRapidaAbaViewModel : AbaPrincipalViewModelBase
    {
        public AlteracaoRapidaAbaViewModel(IViewModelPrincipal viewModel) : base("Alteração rápida", "Dados principais", viewModel)
        {
        }
    }
}
