/*
 * Prism module that, when loaded, registers the federal tax views with the Unity container for
 * region navigation: the general federal tax screens, IPI, PIS/COFINS and the shared
 * additional-data notes.
 */
namespace Otus.Modulo.TributacoesFederais
{
    using Otus.Infraestrutura.Views.ObservacoesDadosAdicionais;
    using Otus.Modulo.TributacoesFederais.Views;
    using Otus.Modulo.TributacoesFederais.Views.Ipi;
    using Otus.Modulo.TributacoesFederais.Views.PisCofins;
    using Prism.Modularity;
    using Prism.Unity;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// OnDemand means Prism loads this module only when it is requested by ModuleName, not at
    /// startup, so none of these views can be navigated to before then.
    /// </summary>
    [Module(ModuleName = "TributacaoFederalModulo", OnDemand = true)]
    public class TributacaoFederalModulo : IModule
    {
        /// <summary>
        /// The container is injected by Prism and kept for Initialize.
        /// </summary>
        private readonly IUnityContainer _container;

        public TributacaoFederalModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its class name, which is the key that navigation
            // requests must match, such as the form names passed by
            // TributacaoFederalListaViewModel.
            _container.RegisterTypeForNavigation<TributacoesFederaisView>();

            _container.RegisterTypeForNavigation<TributacaoFederalListaView>();
            _container.RegisterTypeForNavigation<TributacaoFederalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TributacaoFederalFichaAtualizarView>();

            _container.RegisterTypeForNavigation<TributacaoIpiListaView>();
            _container.RegisterTypeForNavigation<TributacaoIpiFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TributacaoIpiFichaAtualizarView>();

            _container.RegisterTypeForNavigation<TributacaoPISCOFINSListaView>();
            _container.RegisterTypeForNavigation<TributacaoPISCOFINSFichaAtualizarView>();
            _container.RegisterTypeForNavigation<TributacaoPISCOFINSFichaAdicionarView>();

            _container.RegisterTypeForNavigation<ObservacaoDadoAdicionalListaView>();
            _container.RegisterTypeForNavigation<ObservacaoDadoAdicionalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ObservacaoDadoAdicionalFichaAtualizarView>();
        }
    }
}
