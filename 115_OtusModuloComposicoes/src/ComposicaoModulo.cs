/*
 * Prism module, loaded on demand, that gets the Unity container through its constructor. When
 * Prism calls Initialize, it registers the four composition views for region navigation, so they
 * can be requested by type name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Composicoes.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Composicoes
{
    [Module(ModuleName = "ComposicaoModulo", OnDemand = true)]
    public class ComposicaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ComposicaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ComposicoesView>();
            _container.RegisterTypeForNavigation<ComposicaoListaView>();
            _container.RegisterTypeForNavigation<ComposicaoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<ComposicaoFormacaoPrecoVendaView>();
        }
    }
}
