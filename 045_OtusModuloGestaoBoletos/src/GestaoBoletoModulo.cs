/*
 * Prism module loaded only on demand; on initialization it registers three views in the Unity
 * container so region navigation can resolve them, and maps the operating-mode service interface
 * to its implementation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GestaoBoletos.Interfaces;
using Otus.Modulo.GestaoBoletos.Services;
using Otus.Modulo.GestaoBoletos.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.GestaoBoletos
{
    [Module(ModuleName = "GestaoBoletoModulo", OnDemand = true)]
    public class GestaoBoletoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GestaoBoletoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<GestaoBoletoView>();
            _container.RegisterTypeForNavigation<GestaoBoletoPrincipalView>();
            _container.RegisterTypeForNavigation<ResumoView>();
            // No lifetime manager is given, so Unity builds a new service on each resolve.
            _container.RegisterType<IModoFuncionamentoService, ModoFuncionamentoService>();
        }
    }
}
