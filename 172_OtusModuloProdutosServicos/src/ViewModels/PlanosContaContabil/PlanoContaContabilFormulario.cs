/*
 * Wraps a PlanoContaContabilDto in a FormularioEntity and, during construction, adds one main tab
 * whose view model is built from the form's Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.PlanosContaContabil
{
  public class PlanoContaContabilFormulario : FormularioEntity<PlanoContaContabilDto>
  {
    public PlanoContaContabilFormulario(PlanoContaContabilDto dto)
      : base(dto)
    {
      CriarAba();
    }

    private void CriarAba()
    {
      AdicionarProjetarAbas(new PlanoContaContabilAbaViewModel(new PlanoContaContabilViewModel(Dto)));
    }
  }
}
