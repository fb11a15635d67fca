/*
 * Prism module, loaded only on demand, that registers the list view and the record view with the
 * Unity container when Initialize runs, so region navigation can resolve both views by type.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.RelacoesPisCofinsEntrada.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RelacoesPisCofinsEntrada
{
    [Module(ModuleName = "RelacaoPisCofinsEntradaModulo", OnDemand = true)]
    public class RelacaoPisCofinsEntradaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RelacaoPisCofinsEntradaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<RelacoesPisCofinsEntradaView>();
            _container.RegisterTypeForNavigation<RelacaoPisCofinsEntradaFichaView>();
        }
    }
}
