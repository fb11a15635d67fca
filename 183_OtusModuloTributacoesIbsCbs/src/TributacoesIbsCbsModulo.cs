/*
 * A Prism module that loads on demand and registers this feature's views with the Unity container
 * for navigation. Prism passes in the container, and Initialize then registers the views so that
 * navigation requests can resolve them by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.TributacoesIbsCbs.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TributacoesIbsCbs
{
    [Module(ModuleName = "TributacaoIbsCbsModulo", OnDemand = true)]
    public class TributacoesIbsCbsModulo : IModule
    {
        private readonly IUnityContainer _container;

        public TributacoesIbsCbsModulo(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
            // Only the views registered here can be opened through navigation. The detail list and
            // detail form views are not in this list.
            this._container.RegisterTypeForNavigation<TributacoesIbsCbsView>();
            this._container.RegisterTypeForNavigation<TributacaoIbsCbsListaView>();
            this._container.RegisterTypeForNavigation<TributacaoIbsCbsFichaAtualizarView>();
            this._container.RegisterTypeForNavigation<TributacaoIbsCbsFichaAdicionarView>();
            this._container.RegisterTypeForNavigation<PercentualReformaTributariaFichaView>();
        }
    }
}
