/*
 * Registers the group screens with Unity for Prism region navigation when the module loads. Prism
 * loads this module only on demand, and only after the product/service and report modules it
 * depends on.
 */
namespace Otus.Modulo.Grupos
{
    using Microsoft.Practices.Unity;
    using Otus.Modulo.Grupos.Views;
    using Otus.Modulo.Grupos.Views.GrupoFichaViewDetalhes;
    using Prism.Modularity;
    using Prism.Unity;

    [Module(ModuleName = "GrupoModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("RelatorioModulo")]
    public class GrupoModulo : IModule
    {
        #region Fields
        private readonly IUnityContainer _container;
        #endregion

        public GrupoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name, which is the string navigation requests
            // use, e.g. typeof(GrupoListaView).Name.
            _container.RegisterTypeForNavigation<GruposView>();
            _container.RegisterTypeForNavigation<GrupoListaView>();
            _container.RegisterTypeForNavigation<GrupoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<GrupoFichaAdicionarView>();

            _container.RegisterTypeForNavigation<SubGrupoListaView>();
        }
    }
}
