/*
 * Prism module, loaded on demand, that uses the Unity container it is given to register two views
 * for region navigation and to map the operating-mode service interface to its implementation.
 */
using Prism.Modularity;
using Microsoft.Practices.Unity;
using Otus.Modulo.DemonstrativoResultado.Views;
using Prism.Unity;

using Otus.Modulo.DemonstrativoResultado.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Services;

namespace Otus.Modulo.DemonstrativoResultado
{
    /// <summary>
    /// Because OnDemand is true, Prism does not load this module at startup, so Initialize runs
    /// only when the module is requested explicitly.
    /// </summary>
    [Module(ModuleName = "DemonstrativoResultadoModulo", OnDemand = true)]
    public class DemonstrativoResultadoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public DemonstrativoResultadoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<DemonstrativoResultadoView>();
            _container.RegisterTypeForNavigation<DemonstrativoResultadoPrincipalView>();

            // With no lifetime manager, Unity creates a new service instance on each resolve.
            _container.RegisterType<IModoFuncionamentoService, ModoFuncionamentoService>();
        }
    }
}
