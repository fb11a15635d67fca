/*
 * Declares a tab view model with two fixed labels for an auxiliary tab that wraps another view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class AmbienteProducaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AmbienteProducaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("AMBIENTE", "Produção/Impressão", viewModel) { }
    }
}
