/*
 * Auxiliary tab with the labels "iFood" and "Catálogos", bound to the given view model through
 * AbaAuxiliarViewModelBase.
 */
namespace Otus.Modulo.Cardapios.ViewModels {

    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class IfoodAbaViewModel : AbaAuxiliarViewModelBase {
        public IfoodAbaViewModel(IViewModelDtoBase viewModel) : base("iFood", "Catálogos", viewModel) {}
    }
}
