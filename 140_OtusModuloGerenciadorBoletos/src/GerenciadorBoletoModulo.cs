/*
 * Registers the three boleto views with the Unity container for Prism region navigation when this
 * on-demand module is initialized, using the container received through constructor injection.
 */
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.GerenciadorBoletos.Views;

namespace Otus.Modulo.GerenciadorBoletos
{
    [Module(ModuleName = "GerenciadorBoletoModulo", OnDemand = true)]
    public class GerenciadorBoletoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GerenciadorBoletoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // A view must be registered here before a navigation request can resolve it by name.
            _container.RegisterTypeForNavigation<GerenciadorBoletosView>();
            _container.RegisterTypeForNavigation<GerenciadorBoletoListaView>();
            _container.RegisterTypeForNavigation<ResumoView>();
        }
    }
}
