/*
 * Items tab of the relation form, with fixed captions, wrapping the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public RelacaoProdutoFornecedorItensAbaViewModel(IViewModelDtoBase viewModel)
            : base("ITENS", "Dados principais", viewModel)
        {
        }
    }
}
