/*
 * Declares an on-demand Prism module, loaded only when requested rather than at startup. The Unity
 * container is injected through the constructor, and Initialize registers the module's views so
 * that region navigation can resolve each one by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.CustosIndiretos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.CustosIndiretos
{
    /// <summary>
    /// Modulo custo indireto.
    /// </summary>
    [Module(ModuleName = "CustoIndiretoModulo", OnDemand = true)]
    public class CustoIndiretoModulo : IModule
    {
        #region [ Campos ]

        /// <summary>
        /// Container supplied when Prism builds the module; only Initialize uses it.
        /// </summary>
        private readonly IUnityContainer _container;

        #endregion

        #region [ Construtor ]
        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoModulo"/>.
        /// </summary>
        /// <param name="container"></param>
        public CustoIndiretoModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Registro dos itens para navegação do sistema.
        /// </summary>
        public void Initialize()
        {
            // Each view is registered under its type name. CustoIndiretoListaViewModel navigates
            // using the names of the add and update views, so those navigation targets come from
            // these registrations.
            _container.RegisterTypeForNavigation<CustosIndiretosView>();
            _container.RegisterTypeForNavigation<CustoIndiretoListaView>();
            _container.RegisterTypeForNavigation<CustoIndiretoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<CustoIndiretoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<IncidenciaCustoIndiretoListaView>();
            _container.RegisterTypeForNavigation<IncidenciaCustoIndiretoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<IncidenciaCustoIndiretoFichaAtualizarView>();
        }

        #endregion
    }
}
