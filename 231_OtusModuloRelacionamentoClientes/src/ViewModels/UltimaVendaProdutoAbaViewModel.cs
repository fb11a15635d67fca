/*
 * Gives the products-without-sales tab its fixed title and a period-without-sales description, and
 * passes on the wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class UltimaVendaProdutoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public UltimaVendaProdutoAbaViewModel(IViewModelDtoBase viewModel) : base("PRODUTOS SEM VENDAS", "Período sem vendas", viewModel) { }
    }
}
