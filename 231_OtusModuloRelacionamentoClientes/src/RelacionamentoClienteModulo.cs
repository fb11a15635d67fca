/*
 * Prism module that loads on demand after the modules it depends on and registers its two main
 * views with the Unity container, so region navigation can resolve them by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.RelacionamentoClientes.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.RelacionamentoClientes
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup, and each ModuleDependency makes
    /// Prism load that named module first.
    /// </summary>
    [Module(ModuleName = "RelacionamentoClienteModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("AgendamentoModulo")]
    [ModuleDependency("EmailModeloModulo")]
    [ModuleDependency("MensagemWhatsappModeloModulo")]
    public class RelacionamentoClienteModulo : IModule
    {
        /// <summary>
        /// Holds the container that Initialize registers the views into.
        /// </summary>
        readonly IUnityContainer _container;

        /// <summary>
        /// Construtor do módulo
        /// </summary>
        /// <param name="container"></param>
        public RelacionamentoClienteModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Registro das views para navegação
        /// </summary>
        public void Initialize()
        {
            // Each call registers a view type under its type name for navigation, and returns the
            // container so the calls can chain.
            _container
                .RegisterTypeForNavigation<RelacionamentoClientesView>()
                .RegisterTypeForNavigation<RelacionamentoClienteFichaView>();
        }
    }
}
