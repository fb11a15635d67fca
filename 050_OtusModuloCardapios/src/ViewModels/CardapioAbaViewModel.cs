/*
 * Main tab of the menu form, titled "Cardápio" with "Dados principais", wrapping the given view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class CardapioAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtor

        public CardapioAbaViewModel(IViewModelPrincipal viewModel)
            : base("Cardápio", "Dados principais", viewModel)
        {
        }

        #endregion
    }
}
