/*
 * Declares the compositions auxiliary tab, passing the base a fixed title, the subtitle
 * "Componentes, quantidade" and the owning view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Composicoes
{
    public class ComposicaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ComposicaoAbaViewModel(IViewModelDtoBase viewModel) 
            : base("COMPOSIÇÕES", "Componentes, quantidade", viewModel)
        {
        }
    }
}
