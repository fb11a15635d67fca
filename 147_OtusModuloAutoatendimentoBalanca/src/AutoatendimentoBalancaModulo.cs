/*
 * Registers the two self-service scale views with the Unity container for Prism navigation. The
 * module loads only when it is explicitly requested, not at application startup.
 */
namespace Otus.Modulo.AutoatendimentoBalancas
{
    using Modulo.AutoatendimentoBalancas.Views;
    using Microsoft.Practices.Unity;
    using Prism.Modularity;
    using Prism.Unity;

    [Module(ModuleName = "AutoatendimentoBalancaModulo", OnDemand = true)]
    public class AutoatendimentoBalancaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public AutoatendimentoBalancaModulo(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
            // Both views must be registered before anything navigates to them by name.
            _container.RegisterTypeForNavigation<AutoatendimentoBalancasView>();
            _container.RegisterTypeForNavigation<AutoatendimentoBalancaView>();
        }
    }
}
