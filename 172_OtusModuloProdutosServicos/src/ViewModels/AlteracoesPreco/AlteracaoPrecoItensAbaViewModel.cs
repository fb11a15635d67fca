/*
 * Defines the "ITENS" tab that shows calculated price items for any view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class AlteracaoPrecoItensAbaViewModel : AbaViewModelBase
    {
        public AlteracaoPrecoItensAbaViewModel(IViewModelBase viewModel)
            : base("ITENS", "Visualizar itens", viewModel)
        {
        }
    }
}
