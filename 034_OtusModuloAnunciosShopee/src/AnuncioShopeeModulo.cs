/*
 * Prism module, loaded only on demand and after the three modules it names as dependencies, that
 * registers five views with the Unity container so that Prism region navigation can create them by
 * name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.AnunciosShopee.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.AnunciosShopee
{
	[Module(ModuleName = "AnuncioShopeeModulo", OnDemand = true)]
	[ModuleDependency("ProdutoServicoModulo")]
	[ModuleDependency("TabelaPrecoModulo")]
	[ModuleDependency("ShopeeModulo")]
	public class AnuncioShopeeModulo : IModule
	{
		private readonly IUnityContainer _container;

		protected const string DescricaoParametroApi = "ShopeeApiService";

		public AnuncioShopeeModulo(IUnityContainer container)
		{
			_container = container;
		}

		public void Initialize()
		{
			// Each view is keyed by its type name, so a navigation request must use that exact
			// name or the view will not resolve.
			_container.RegisterTypeForNavigation<AnunciosShopeeView>();
			_container.RegisterTypeForNavigation<AnuncioShopeeListaView>();
			_container.RegisterTypeForNavigation<AnuncioShopeeFichaAtualizarView>();
			_container.RegisterTypeForNavigation<AnuncioShopeeFichaAdicionarView>();
			_container.RegisterTypeForNavigation<AnuncioShopeeImportarFichaView>();
		}
	}
}
