/*
 * Prism module, loaded on demand, that registers the two Scanntech synchronization views for
 * navigation in the Unity container when it is initialized, so regions can navigate to them by
 * name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GestaoSincronizacoesScanntech.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GestaoSincronizacoesScanntech
{
    [Module(ModuleName = "GestaoSincronizacaoScanntechModulo", OnDemand = true)]
	public class GestaoSincronizacaoScanntechModulo : IModule
	{
		private readonly IUnityContainer _container;

		public GestaoSincronizacaoScanntechModulo(IUnityContainer container)
		{
			_container = container;
		}

		public void Initialize()
		{
			_container.RegisterTypeForNavigation<GestaoSincronizacoesScanntechView>();
			_container.RegisterTypeForNavigation<GestaoSincronizacaoScanntechFichaView>();
		}
	}
}
