/*
 * A tab titled "ENTRADA" with subtitle "Configurações de entrada" that hands the given view model
 * to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class EntradaAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtor

        public EntradaAbaViewModel(IViewModelDtoBase viewModel) : base("ENTRADA", "Configurações de entrada", viewModel)
        {

        }

        #endregion
    }
}
