/*
 * Defines a tab with the captions "Cartão" and "Dados principais", wrapping whatever main view
 * model is passed to its constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCartaoAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtores

        public InclusaoCartaoAbaViewModel(IViewModelPrincipal viewModel) : base("Cartão", "Dados principais", viewModel) { }

        #endregion   
    }
}
