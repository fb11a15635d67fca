/*
 * Prism module that, on Initialize, registers the department screens with the injected Unity
 * container for navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Departamentos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Departamentos
{
    [Module(ModuleName = nameof(DepartamentoModulo))]
    public class DepartamentoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public DepartamentoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is keyed by its class name, matching the nameof strings used as navigation
            // targets by the list and module view models.
            _container.RegisterTypeForNavigation<DepartamentosView>();
            _container.RegisterTypeForNavigation<DepartamentoListaView>();
            _container.RegisterTypeForNavigation<DepartamentoFichaAdicionarView>();
        }
    }
}
