/*
 * Prism module that, when loaded, registers the four cost-center views with the Unity container
 * for region navigation, so the module shell, list, add-form and update-form screens can be
 * reached by view name.
 */
using System.Reflection;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.CentrosCusto
{
    /// <summary>
    /// OnDemand makes Prism load this module only when it is requested, not at application startup.
    /// </summary>
    [Module(ModuleName = "CentroCustoModulo", OnDemand = true)]
    public class CentroCustoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public CentroCustoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<Views.CentrosCustoView>();
            _container.RegisterTypeForNavigation<Views.CentroCustoListaView>();
            _container.RegisterTypeForNavigation<Views.CentroCustoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<Views.CentroCustoFichaAtualizarView>();
        }
    }
}
