/*
 * Declares a Prism module for CTRC movements that Prism loads only on demand and only after the
 * person, fiscal-operation and movement modules. Its single job is to make this module's four
 * screens reachable through region navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Regions;
using Otus.Modulo.MovimentacoesCTRC.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.MovimentacoesCTRC
{
    [Module(ModuleName = "MovimentacaoCtrcModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("OperacaoFiscalModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    public class MovimentacaoCtrcModulo : IModule
    {
        private readonly IUnityContainer _container;

        public MovimentacaoCtrcModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Runs once when Prism loads the module. Each call registers the view type in the
        /// container under its type name, so region navigation can resolve it by that name.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<MovimentacoesCtrcView>();
            _container.RegisterTypeForNavigation<MovimentacaoCtrcListaView>();
            _container.RegisterTypeForNavigation<MovimentacaoCtrcFichaAdicionarView>();
            _container.RegisterTypeForNavigation<MovimentacaoCtrcFichaAtualizarView>();
        }
    }
}
