/*
 * An auxiliary tab titled "DECOMPOSIÇÕES" with the subtitle "Componentes, percentual", wrapping
 * the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Decomposicoes
{
    public class DecomposicaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DecomposicaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("DECOMPOSIÇÕES", "Componentes, percentual", viewModel)
        {
        }
    }
}
