/*
 * Tab descriptor that shows a view model under the "FINALIZADOS/ALTERADOS" tab, with "Produtos com
 * alterações" as its subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class ConsultarProdutosAlteradosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConsultarProdutosAlteradosAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelDtoBase viewModel)
            : base("FINALIZADOS/ALTERADOS", "Produtos com alterações", viewModel)
        {
        }
    }
}
