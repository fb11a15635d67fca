/*
 * Prism module, loaded on demand under the name QuitacaoModulo, whose Initialize registers the
 * payment and receipt ficha views with the Unity container so that navigation can resolve them.
 */
namespace Otus.Modulo.Quitacoes
{
    using Microsoft.Practices.Unity;
    using Prism.Modularity;
    using Prism.Unity;
    using Views;

    [Module(ModuleName = "QuitacaoModulo", OnDemand = true)]
    public class QuitacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public QuitacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<QuitacaoPagamentoFichaView>();
            _container.RegisterTypeForNavigation<QuitacaoRecebimentoFichaView>();
        }
    }
}
