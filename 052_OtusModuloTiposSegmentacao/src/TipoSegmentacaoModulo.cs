/*
 * Prism module that is loaded only on demand and needs QuitacaoModulo loaded first. On
 * initialization it registers five views in the Unity container for navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.TiposSegmentacao.Views;
using Otus.Modulo.TiposSegmentacao.Views.OutrasInformacoes;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TiposSegmentacao
{
    [Module(ModuleName = "TipoSegmentacaoModulo", OnDemand = true)]
    [ModuleDependency("QuitacaoModulo")]
    public class TipoSegmentacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public TipoSegmentacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Prism registers each view under its type name, which is the key the list view model
            // passes when it navigates to the add, update and other-information screens.
            _container.RegisterTypeForNavigation<TiposSegmentacaoView>();
            _container.RegisterTypeForNavigation<TipoSegmentacaoListaView>();
            _container.RegisterTypeForNavigation<TipoSegmentacaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TipoSegmentacaoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<TiposSegmentacaoOutrasInformacoesFichaView>();
        }
    }
}
