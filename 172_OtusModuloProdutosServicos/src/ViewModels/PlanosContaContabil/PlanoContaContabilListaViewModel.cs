/*
 * Configures the shared ListaEntity screen for PlanoContaContabil records, with ProdutoServico as
 * the last type argument. The constructor passes the session, the add and update ficha view names,
 * and the providers of active and inactive entries. All list behaviour lives in the base class.
 */
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ProdutosServicos.ViewModels.PlanosContaContabil
{
  public class PlanoContaContabilListaViewModel : ListaEntity<PlanoContaContabilDto, PlanoContaContabilViewModel, IPlanoContaContabilModuleService, ProdutoServico>
  {
    public PlanoContaContabilListaViewModel(ISessao sessao, IEntityAtivos<PlanoContaContabilDto, IPlanoContaContabilModuleService> ativos, IEntityInativos<PlanoContaContabilDto, IPlanoContaContabilModuleService> inativos)
      : base(sessao, "PlanoContaContabilFichaAdicionarView", "PlanoContaContabilFichaAtualizarView", ativos, inativos)
    {
    }
  }
}
