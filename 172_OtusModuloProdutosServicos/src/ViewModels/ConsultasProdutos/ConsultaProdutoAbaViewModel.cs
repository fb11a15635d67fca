/*
 * Supplies the tab for the product lookup form, handing AbaViewModelBase two fixed caption strings
 * and the view model the tab hosts.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ConsultasProdutos
{
  public class ConsultaProdutoAbaViewModel : AbaViewModelBase
  {
    public ConsultaProdutoAbaViewModel(IViewModelBase viewModel)
      : base("CADASTRO SIMPLIFICADO", "Consulta por código de barras", viewModel)
    {
    }
  }
}
