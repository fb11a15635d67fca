/*
 * Registers this module's views with the Unity container so Prism region navigation can resolve
 * them by name; the module is marked on-demand, so Initialize runs only when the module is
 * requested, not at application startup.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.RelacoesDadosFornecedorEntrada.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada
{
    [Module(ModuleName = "RelacaoDadosFornecedorEntradaModulo", OnDemand = true)]
    public class RelacaoDadosFornecedorEntradaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RelacaoDadosFornecedorEntradaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Prism registers each view under its type name, which is the same string the list and
            // module view models pass as navigation targets.
            _container.RegisterTypeForNavigation<RelacoesDadosFornecedorEntradaView>();
            _container.RegisterTypeForNavigation<RelacaoDadosFornecedorEntradaListaView>();
            _container.RegisterTypeForNavigation<RelacaoDadosFornecedorEntradaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<RelacaoDadosFornecedorEntradaFichaAdicionarView>();
        }
    }
}
