/*
 * Prism module that, once loaded, registers this production-order feature's views with the Unity
 * container so regions can navigate to them by name. The container arrives through the constructor
 * and is used only in Initialize, which makes eleven registrations and holds no other state.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
namespace Otus.Modulo.OrdensProducao
{
    /// <summary>
    /// OnDemand means Prism loads this module only when it is requested, and each ModuleDependency
    /// makes Prism load the named module first.
    /// </summary>
    [Module(ModuleName = "OrdemProducaoModulo", OnDemand = true), ModuleDependency("ProdutoServicoModulo"), ModuleDependency("PessoaModulo"), 
     ModuleDependency("AtualizacaoCustoMateriaPrimaModulo"), ModuleDependency("RelatorioModulo"), ModuleDependency("EstoqueFisicoModulo")]
    public class OrdemProducaoModulo : IModule
    {
        private readonly IUnityContainer _container;
        public OrdemProducaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // RegisterTypeForNavigation maps each view type to its type name, so a navigation
            // request with that name resolves the view from the container.
            _container.RegisterTypeForNavigation<Views.OrdensProducaoView>();
            _container.RegisterTypeForNavigation<Views.OrdemProducaoListaView>();
            _container.RegisterTypeForNavigation<Views.OrdemProducaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<Views.OrdemProducaoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<Views.EstoqueOrdemProducaoFichaView>();
            // Views from the shared infrastructure namespace are registered here as well, which
            // makes them navigable by name once this module has loaded.
            _container.RegisterTypeForNavigation<Infraestrutura.Views.Estoques.Seriais.SerialListaView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.Estoques.Lotes.LoteFichaView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.Estoques.Grades.GradeFichaView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.Estoques.Seriais.SerialFichaView>();
            _container.RegisterTypeForNavigation<Views.ControleEtapaFichaView>();
            _container.RegisterTypeForNavigation<Views.DesmontarFichaView>();
        }
    }
}
