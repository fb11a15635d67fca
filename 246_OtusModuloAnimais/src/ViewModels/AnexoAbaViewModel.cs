/*
 * Auxiliary tab view model with no members of its own; all behaviour comes from the base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnexoAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Passes the fixed strings "Anexos" and "Imagens e documentos" with the given view model
        /// to the base.
        /// </summary>
        public AnexoAbaViewModel(IViewModelDtoBase viewModel) : base("Anexos", "Imagens e documentos", viewModel)
        {
        }
    }
}
