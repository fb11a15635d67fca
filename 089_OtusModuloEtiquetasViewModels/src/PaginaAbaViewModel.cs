/*
 * Tab descriptor for the page dimensions, titled "MEDIDAS DA PÁGINA" with a subtitle, wrapping the
 * given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class PaginaAbaViewModel : AbaAuxiliarViewModelBase {
        public PaginaAbaViewModel(IViewModelDtoBase viewModel) :
            base("MEDIDAS DA PÁGINA", "Tamanho, posições", viewModel) {
        }
    }
}
