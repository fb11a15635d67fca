/*
 * A tab titled "E-commerce" with subtitle "Url e Token" that hands the given view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class EcommerceAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtor

        public EcommerceAbaViewModel(IViewModelDtoBase viewModel) : base("E-commerce", "Url e Token", viewModel)
        {

        }

        #endregion
    }
}
