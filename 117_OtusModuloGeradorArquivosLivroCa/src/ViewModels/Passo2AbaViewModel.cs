/*
 * Tab for the second step, titled '2º PASSO' with the caption 'Outras definições', as an auxiliary
 * tab around the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels {
    
    public class Passo2AbaViewModel : AbaAuxiliarViewModelBase {
        
        public Passo2AbaViewModel(IViewModelDtoBase viewModel)
            : base("2º PASSO", "Outras definições", viewModel) { }
    }
}
