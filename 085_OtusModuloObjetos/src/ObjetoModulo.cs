/*
 * Registers five views for navigation in the Unity container when the module is initialized. The
 * module is loaded on demand, and only after TipoPersonalizadoModulo and PessoaModulo have loaded.
 * The container comes in through the constructor and is kept until Initialize runs.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.Objetos.Views;
using Otus.Modulo.Objetos.Views.OutrasInformacoes;

namespace Otus.Modulo.Objetos
{
    [Module(ModuleName = "ObjetoModulo", OnDemand = true)]
    [ModuleDependency("TipoPersonalizadoModulo")]
    [ModuleDependency("PessoaModulo")]
    public class ObjetoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ObjetoModulo
        (
            IUnityContainer container
        )
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each registration lets Prism navigate to the view by its type name; the list and
            // form view models rely on these names.
            _container.RegisterTypeForNavigation<ObjetosView>();
            _container.RegisterTypeForNavigation<ObjetoListaView>();
            _container.RegisterTypeForNavigation<ObjetoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ObjetoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<ObjetosOutrasInformacoesFichaView>();
        }
    }
}
