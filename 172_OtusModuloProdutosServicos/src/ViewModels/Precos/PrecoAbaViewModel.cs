/*
 * Declares the prices auxiliary tab, passing its fixed title, hint text and wrapped view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Precos
{
    public class PrecoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PrecoAbaViewModel(IViewModelDtoBase viewModel)
            : base("PREÇOS", "Custo, venda, médio", viewModel)
        {
        }
    }
}
