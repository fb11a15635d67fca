/*
 * Main tab of the relation form, with fixed captions, wrapping the given view model; the base
 * class supplies its behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesProdutoFornecedor.ViewModels
{
    public class RelacaoProdutoFornecedorAbaViewModel : AbaPrincipalViewModelBase
    {
        public RelacaoProdutoFornecedorAbaViewModel(IViewModelPrincipal viewModel)
            : base("VINCULAÇÃO DE PRODUTOS", "Dados principais", viewModel)
        {
        }
    }
}
