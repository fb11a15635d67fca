/*
 * Declares the main tab for PlanoContaContabil editing, giving AbaPrincipalViewModelBase a fixed
 * title, a caption and the principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.PlanosContaContabil
{
  public class PlanoContaContabilAbaViewModel : AbaPrincipalViewModelBase
  {
    public PlanoContaContabilAbaViewModel(IViewModelPrincipal viewModel)
      : base("Plano conta contábil", "Dados gerais", viewModel)
    {
    }
  }
}
