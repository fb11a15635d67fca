/*
 * Prism module, loaded on demand, that takes the Unity container by constructor injection and, in
 * Initialize, registers the list view and the record ("Ficha") view so region navigation can reach
 * them by type.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte
{
    [Module(ModuleName = "GestaoCodigoIdentificadorOperacaoTransporteModulo", OnDemand = true)]
    public class GestaoCodigoIdentificadorOperacaoTransporteModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GestaoCodigoIdentificadorOperacaoTransporteModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Both views must be registered here before anything navigates to them, since this
            // module's Initialize is the only place that registers them.
            _container.RegisterTypeForNavigation<GestaoCodigosIdentificadoresOperacoesTransporteView>();
            _container.RegisterTypeForNavigation<GestaoCodigoIdentificadorOperacaoTransporteFichaView>();            
        }
    }
}
