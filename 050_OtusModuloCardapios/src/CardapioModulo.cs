/*
 * Prism module, loaded only on request and after ProdutoServicoModulo, whose Initialize registers
 * five views in the Unity container so region navigation can resolve them.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Cardapios.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Cardapios
{
  [Module(ModuleName = "CardapioModulo", OnDemand = true)]
  [ModuleDependency("ProdutoServicoModulo")]
  public class CardapioModulo : IModule
  {
    private readonly IUnityContainer _container;

    public CardapioModulo(IUnityContainer container)
    {
      _container = container;
    }

    public void Initialize()
    {
      // Each view is keyed by its class name, which navigation requests must use.
      _container.RegisterTypeForNavigation<CardapiosView>();
      _container.RegisterTypeForNavigation<CardapioListaView>();
      _container.RegisterTypeForNavigation<CardapioFichaAdicionarView>();
      _container.RegisterTypeForNavigation<CardapioFichaAtualizarView>();
      _container.RegisterTypeForNavigation<OrdenarCardapioFichaView>();
    }
  }
}
