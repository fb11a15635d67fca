/*
 * Main tab for a label configuration's principal data, with title and subtitle, wrapping the given
 * main view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaConfiguracaoAbaViewModel : AbaPrincipalViewModelBase {
        public EtiquetaConfiguracaoAbaViewModel(IViewModelPrincipal viewModel) :
            base("ETIQUETA", "Dados principais", viewModel) {
        }
    }
}
