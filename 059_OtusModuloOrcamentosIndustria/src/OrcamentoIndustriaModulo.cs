/*
 * Registers this module's five views for Prism region navigation once the module is loaded. The
 * module loads only on demand, and only after "PessoaModulo" and "OrdemProducaoModulo" have
 * loaded. Unity injects the container in the constructor, and Initialize then registers each view
 * under its type name so it can be navigated to by that name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.OrcamentosIndustria.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.OrcamentosIndustria
{
    [Module(ModuleName = "OrcamentoIndustriaModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("OrdemProducaoModulo")]
    public class OrcamentoIndustriaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public OrcamentoIndustriaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<OrcamentosIndustriaView>();
            _container.RegisterTypeForNavigation<OrcamentoIndustriaListaView>();
            _container.RegisterTypeForNavigation<OrcamentoIndustriaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<OrcamentoIndustriaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<RelacaoProdutoProduzidoAprovadoView>();
        }
    }
}
