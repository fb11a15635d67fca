/*
 * Declares a Prism module, loaded on demand after the seven modules it depends on, that makes the
 * person-related screens reachable through region navigation. Prism constructs the module with the
 * Unity container, then calls Initialize once, which registers each view class under its own type
 * name so a navigation request naming that view resolves a fresh instance from the container.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.Pessoas.Views;
using Otus.Modulo.Pessoas.Views.OutrasInformacoes;
using Otus.Modulo.Pessoas.Views.TiposTratamento;
using Otus.Modulo.Pessoas.Views.MateriaisAro;
using Otus.Modulo.Pessoas.Views.FormatosAro;
using Otus.Modulo.Pessoas.Views.Metas;
using Otus.Modulo.Pessoas.Views.Imagens;


namespace Otus.Modulo.Pessoas
{
    // With OnDemand set, the module catalog skips this module at startup and loads it only when it
    // is requested by this name, initializing the dependencies below first.
    [Module(ModuleName = "PessoaModulo", OnDemand = true)]

    #region ModuleDependencyAttribute

    [ModuleDependency("TabelaPrecoModulo")]
    [ModuleDependency("TipoPersonalizadoModulo")]
    [ModuleDependency("QuitacaoModulo")]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("FormaPagamentoModulo")]
    [ModuleDependency("JornadaTrabalhoModulo")]
    [ModuleDependency("TipoSegmentacaoModulo")]

    #endregion

    public class PessoaModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Prism resolves the module through Unity, so the container is injected here and kept for
        /// Initialize.
        /// </summary>
        public PessoaModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Only views registered here can be navigated to; a navigation target string must match
        /// the class name exactly, for example PessoaListaView.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<PessoasView>();
            _container.RegisterTypeForNavigation<PessoaListaView>();  
            _container.RegisterTypeForNavigation<PessoaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PessoaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<PessoaFichaConsultarView>();
            _container.RegisterTypeForNavigation<InformacaoOticaFichaView>();
            _container.RegisterTypeForNavigation<PessoaFichaConsultarServicoCreditoView>();

            _container.RegisterTypeForNavigation<ProfissaoListaView>();
            _container.RegisterTypeForNavigation<ProfissaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PessoasOutrasInformacoesFichaView>();

            _container.RegisterTypeForNavigation<TipoTratamentoListaView>();
            _container.RegisterTypeForNavigation<TipoTratamentoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<TipoTratamentoFichaAtualizarView>();

            _container.RegisterTypeForNavigation<MaterialAroFichaAdicionarView>();
            
            _container.RegisterTypeForNavigation<FormatoAroListaView>();
            _container.RegisterTypeForNavigation<FormatoAroFichaAdicionarView>();
            _container.RegisterTypeForNavigation<FormatoAroFichaAtualizarView>();

            _container.RegisterTypeForNavigation<FormatosAroImagemFichaView>();


            _container.RegisterTypeForNavigation<MetaListaView>();
            _container.RegisterTypeForNavigation<MetaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<MetaFichaAtualizarView>();

        }
    }
}
