/*
 * Prism module, loaded only on demand, that registers this module's list and detail views with the
 * Unity container so they can be navigated to by type name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.FluxosCaixa.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.FluxosCaixa
{
	[Module(ModuleName = "FluxoCaixaModulo", OnDemand = true)]
	public class FluxoCaixaModulo : IModule
	{
		private readonly IUnityContainer _container;
		
		public FluxoCaixaModulo(IUnityContainer container)
		{
			_container = container;
		}
		
		public void Initialize()
		{
			_container.RegisterTypeForNavigation<FluxosCaixaView>();
			_container.RegisterTypeForNavigation<FluxoCaixaFichaView>();
		}
	}
}
