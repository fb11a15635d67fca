/*
 * Prism module, loaded only on demand and after MensagemWhatsappModeloModulo, that registers the
 * report catalog and automatic-generation services plus four navigable report views in the Unity
 * container.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Relatorios.Views;
using Otus.Modulo.Relatorios.Services;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Relatorios {
	[Module(ModuleName = "RelatorioModulo", OnDemand = true)]
	[ModuleDependency("MensagemWhatsappModeloModulo")]
	public class RelatorioModulo: IModule {
		private readonly IUnityContainer _container;

		public RelatorioModulo(IUnityContainer container) {
			_container = container;
		}

		public void Initialize() {
			// RegisterType without a lifetime manager is transient in Unity, so each resolve
			// builds a new service instance.
			_container.RegisterType<IRelatorioCatalogoService, RelatorioCatalogoService>();
			_container.RegisterType<IGeracaoAutomaticaRelatoriosService, GeracaoAutomaticaRelatoriosService>();

			_container.RegisterTypeForNavigation<RelatoriosView>();
			_container.RegisterTypeForNavigation<RelatorioListaView>();
			_container.RegisterTypeForNavigation<RelatorioFichaView>();
			_container.RegisterTypeForNavigation<RelatorioMalaDiretaFichaView>();
		}
	}
}
