/*
 * Registers the transfer screens with Prism's Unity container when the module loads. Prism loads
 * this module only on demand, and only after PessoaModulo and ContaModulo. Initialize then makes
 * the three views reachable by region navigation under their type names.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Transferencias.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Transferencias
{
    [Module(ModuleName = "TransferenciaModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ContaModulo")]
    public class TransferenciaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public TransferenciaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<TransferenciasView>();
            _container.RegisterTypeForNavigation<TransferenciaListaView>();
            _container.RegisterTypeForNavigation<TransferenciaFichaAdicionarView>();
        }
    }
}
