/*
 * Specializes FichaBaseAdicionar for adding a PlanoContaContabilDto through
 * PlanoContaContabilViewModel and IPlanoContaContabilModuleService. All behaviour comes from the
 * base class, which receives the IWService.
 */
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.PlanosContaContabil
{
  public class PlanoContaContabilFichaAdicionarViewModel : FichaBaseAdicionar<PlanoContaContabilDto, PlanoContaContabilViewModel, IPlanoContaContabilModuleService>
  {
    public PlanoContaContabilFichaAdicionarViewModel(IWService service)
      : base(service)
    {
    }
  }
}
