/*
 * Prism module, loaded only on demand, that registers the product lookup list view and its form
 * view with Unity for region navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ConsultasProduto.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ConsultasProduto
{
    [Module(ModuleName = "ConsultaProdutoModulo", OnDemand = true)]
    public class ConsultaProdutoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ConsultaProdutoModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism calls this when it loads the module; until then neither view can be reached by its
        /// navigation name.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ConsultasProdutoView>();
            _container.RegisterTypeForNavigation<ConsultaProdutoFichaView>();
        }
    }
}
