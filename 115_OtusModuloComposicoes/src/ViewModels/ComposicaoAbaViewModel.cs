/*
 * Main composition tab, built with a fixed uppercase title, a subtitle and the principal view
 * model it shows.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComposicaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public ComposicaoAbaViewModel(IViewModelPrincipal viewModel) : base("COMPOSIÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
