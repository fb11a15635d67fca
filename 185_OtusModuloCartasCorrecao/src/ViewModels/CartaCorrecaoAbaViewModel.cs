/*
 * Provides the correction-letter form's tab, passing fixed title and caption text and the given
 * main view model to the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.CartasCorrecao.ViewModels
{
    public class CartaCorrecaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CartaCorrecaoAbaViewModel(IViewModelPrincipal viewModel) : base("CARTA DE CORREÇÃO", "Dados principais", viewModel)
        {
            
        }
    }
}
