/*
 * Registers the PlanoContaContabil module with ModuloBase, passing its region from Regioes, the
 * list view name and a default ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels.PlanosContaContabil
{
  public class PlanosContaContabilViewModel : ModuloBase
  {
    public PlanosContaContabilViewModel(IRegionManager regionManager)
      : base(regionManager, Regioes.ModuloPlanoContaContabilRegion, "PlanoContaContabilListaView", new ResolucaoBase())
    {
    }
  }
}
