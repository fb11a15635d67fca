/*
 * Defines the receituário tab by passing its fixed title, its subtitle and the wrapped view model
 * to the auxiliary tab base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.Animais.ViewModels
{
    public class ReceituarioAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ReceituarioAbaViewModel(IViewModelDtoBase viewModel)
            : base("Receituários", "Inclusão, exclusão, edição...", viewModel)
        {
        }
    }
}
