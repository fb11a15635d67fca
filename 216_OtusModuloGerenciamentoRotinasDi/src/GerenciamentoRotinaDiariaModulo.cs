/*
 * Registers this module's two views for Prism navigation when the module is initialized. Because
 * the module is OnDemand, Prism loads it only when it is requested. The ModuleDependency
 * attributes make Prism load the four named modules first.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GerenciamentoRotinasDiaria.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GerenciamentoRotinasDiaria
{
    [Module(ModuleName = "GerenciamentoRotinaDiariaModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("RecebimentoModulo")]
    [ModuleDependency("PagamentoModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    public class GerenciamentoRotinaDiariaModulo : IModule
    {
        #region [ Membros ]

        private readonly IUnityContainer _container;

        #endregion

        #region [ Construtor ]

        /// <summary>
        /// Prism resolves this constructor through Unity, which supplies the container that
        /// Initialize later uses to register the views.
        /// </summary>
        public GerenciamentoRotinaDiariaModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region [ Métodos públicos ]

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<GerenciamentoRotinasDiariaView>();
            _container.RegisterTypeForNavigation<GerenciamentoRotinaDiariaFichaView>();
        }

        #endregion
    }
}
