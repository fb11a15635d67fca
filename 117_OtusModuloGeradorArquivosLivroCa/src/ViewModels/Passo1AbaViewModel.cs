/*
 * Tab for the first step, titled '1º PASSO' with the caption 'Definição do período', wrapping the
 * view model it is given.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels {
    
    public class Passo1AbaViewModel : AbaPrincipalViewModelBase {
        
        public Passo1AbaViewModel(IViewModelPrincipal viewModel)
            : base("1º PASSO", "Definição do período", viewModel) { }
    }
}
