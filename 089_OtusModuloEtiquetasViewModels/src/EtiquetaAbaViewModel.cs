/*
 * Tab descriptor for the label dimensions, titled "MEDIDAS DA ETIQUETA" with a subtitle, wrapping
 * the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaAbaViewModel : AbaAuxiliarViewModelBase {
        public EtiquetaAbaViewModel(IViewModelDtoBase viewModel) :
            base("MEDIDAS DA ETIQUETA", "Tamanho, posições", viewModel) {
        }
    }
}
