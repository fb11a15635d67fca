/*
 * Runs once as a Prism module at startup. It first reads the startup configuration and, if the
 * stored window state is minimized, publishes a "minimizar" menu event. It then registers the two
 * service views for navigation and opens ServicosView in the work region.
 */
using System;
using System.Windows;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Inicial.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace Servidor.Modulo.Inicial
{
    /// <summary>
    /// OnDemand = false makes Prism initialize this module at startup rather than on request.
    /// </summary>
    [Module(ModuleName = "InicialModulo", OnDemand = false)]
    public class InicialModulo : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IEventPublisher _eventPublisher;

        public InicialModulo(IUnityContainer container, IRegionManager regionManager, IEventPublisher eventPublisher)
        {
            _container = container;
            _regionManager = regionManager;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// The minimize check runs before any view is registered or shown.
        /// </summary>
        public void Initialize()
        {
            TestarIniciarMinimizado();

            _container.RegisterTypeForNavigation<ServicosView>();
            _container.RegisterTypeForNavigation<ServicosFichaView>();
            // The navigation target is the type name, matching the default key
            // RegisterTypeForNavigation uses. Each initialization passes a fresh Guid as "ID".
            _regionManager.RequestNavigate(Regioes.TrabalhoRegion, typeof (ServicosView).Name,
                new NavigationParameters
                {
                    {"ID", Guid.NewGuid().ToString()},
                    {"Cor", new Cor("#222222")},
                    {"ViewFicha", "ServicosView"},
                }
                );
        }

        private void TestarIniciarMinimizado()
        {
            IInicializacaoService service = _container.Resolve<IInicializacaoService>();
            service.LerConfiguracaoDoArquivo();

            // Estado is checked only after LerConfiguracaoDoArquivo has run, so it reflects the
            // file's value.
            if (service.Estado == WindowState.Minimized)
            {
                _eventPublisher.Publish(new MenuEvent { Acao = "minimizar" });
            }
        }

    }
}
