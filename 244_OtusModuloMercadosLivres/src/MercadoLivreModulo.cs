/*
 * Registers the Mercado Livre module's pieces with the Unity container when Prism initializes it.
 * The two views become navigation targets, the working-mode service is a single shared instance,
 * and the three panel view models are plain registrations that the service resolves with
 * overrides.
 */
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Microsoft.Practices.Unity;
using Otus.Modulo.MercadosLivres.Services;
using Otus.Modulo.MercadosLivres.ViewModels.Paineis;
using Otus.Modulo.MercadosLivres.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.MercadosLivres
{
    /// <summary>
    /// OnDemand = true keeps Prism from initializing this module at startup; Initialize runs only
    /// when the module is requested.
    /// </summary>
    [Module(ModuleName = nameof(MercadoLivreModulo), OnDemand = true)]
    public class MercadoLivreModulo : IModule
    {
        private readonly IUnityContainer _container;

        public MercadoLivreModulo(IUnityContainer container)
        {
            _container = container;
        }
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<MercadoLivreView>();
            _container.RegisterTypeForNavigation<MercadosLivresView>();

            // ContainerControlledLifetimeManager keeps one instance per container, so every view
            // model that resolves this service gets the same Seletor and panels.
            _container.RegisterType<ModoFuncionamentoMercadoLivreService>(new ContainerControlledLifetimeManager());

            _container.RegisterType<PainelValidarToken>();
            _container.RegisterType<PainelObterToken>();
            _container.RegisterType<PainelUsuario>();
        }
    }
}
