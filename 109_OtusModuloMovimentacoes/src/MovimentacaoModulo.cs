/*
 * Prism module that makes the movement screens reachable through region navigation. Prism builds
 * it with the Unity container and then calls Initialize. Initialize registers each view type in
 * that container under the view's class name. A later navigation request that uses that name then
 * resolves a new instance of the view. The module waits until it is requested and its listed
 * dependencies are loaded.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Movimentacoes.Base.Views;
using Otus.Modulo.Movimentacoes.Base.Views.AlterarSituacao;
using Otus.Modulo.Movimentacoes.Entradas.Views;
using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra;
using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalEletronicaEntrada;
using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalEletronicaEntrada.DeclaracaoImportacao;
using Otus.Modulo.Movimentacoes.Entradas.Views.PedidoDeCompra;
using Otus.Modulo.Movimentacoes.Saidas.Views;
using Otus.Modulo.Movimentacoes.Saidas.Views.CancelamentosSubstituicao;
using Otus.Modulo.Movimentacoes.Saidas.Views.Dav;
using Otus.Modulo.Movimentacoes.Saidas.Views.DavOs;
using Otus.Modulo.Movimentacoes.Saidas.Views.MesclarPagamentos;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.Views.NotaManual;
using Otus.Modulo.Movimentacoes.Saidas.Views.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.Views.PreVenda;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Movimentacoes
{
    /// <summary>
    /// OnDemand = true stops the module catalog from loading this module at startup. It loads only
    /// when it is requested by name, so none of its views can be navigated to before then. Each
    /// ModuleDependency name must match a module in the catalog, and Prism initializes those
    /// modules first.
    /// </summary>
    [Module(ModuleName = "MovimentacaoModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("TabelaPrecoModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("FormaPagamentoModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("ObjetoModulo")]
    [ModuleDependency("AnimalModulo")]
    [ModuleDependency("SetorModulo")]
    [ModuleDependency("ObjetoValorModulo")]
    [ModuleDependency("EtiquetaModulo")]
    [ModuleDependency("CartaCorrecaoModulo")]
    [ModuleDependency("KitModulo")]
    [ModuleDependency("FatorConversaoModulo")]
    [ModuleDependency("GestaoEmpresarialModulo")]
    [ModuleDependency("UsuarioModulo")]
    [ModuleDependency("ValePresenteModulo")]
    [ModuleDependency("VisualizarAnexosModulo")]
    [ModuleDependency("TipoSegmentacaoModulo")]
    public class MovimentacaoModulo : IModule
    {
        /// <summary>
        /// The container comes in at construction, and only Initialize uses it, to add the
        /// navigation registrations.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Unity injects the application's container here when Prism resolves the module. No
        /// registration happens until Initialize runs.
        /// </summary>
        public MovimentacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism's module manager calls this after the dependency modules are initialized. Each
        /// RegisterTypeForNavigation call maps the view under its short class name with Unity's
        /// default transient lifetime, so every navigation builds a fresh view. The order of the
        /// calls does not affect lookup.
        /// </summary>
        public void Initialize()
        {
            //Entradas
            _container.RegisterTypeForNavigation<MovimentacoesEntradaView>();
            // The navigation string must equal the class name exactly, for example
            // "MovimentacaoEntradaListaView". Renaming a view class also changes its navigation
            // key.
            _container.RegisterTypeForNavigation<MovimentacaoEntradaListaView>();

            _container.RegisterTypeForNavigation<PedidoCompraFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PedidoCompraFichaAtualizarView>();

            _container.RegisterTypeForNavigation<NotaFiscalCompraFichaAdicionarView>();
            _container.RegisterTypeForNavigation<NotaFiscalCompraFichaAtualizarView>();
            _container.RegisterTypeForNavigation<NotaFiscalEletronicaEntradaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<NotaFiscalEletronicaEntradaFichaAtualizarView>();
            _container.RegisterTypeForNavigation<DeclaracaoImportacaoFichaView>();
            // CompraFormacaoPrecoVendaView derives from CustomUserControl, unlike the plain
            // UserControl views above, but it registers the same way.
            _container.RegisterTypeForNavigation<CompraFormacaoPrecoVendaView>();
            
            //Saidas
            _container.RegisterTypeForNavigation<MovimentacoesSaidaView>();
            // Exit views follow the same pattern as the entry views; this list view is keyed
            // "MovimentacaoSaidaListaView".
            _container.RegisterTypeForNavigation<MovimentacaoSaidaListaView>();

            _container.RegisterTypeForNavigation<DavFichaAdicionarView>();
            _container.RegisterTypeForNavigation<DavFichaAtualizarView>();

            _container.RegisterTypeForNavigation<DavOsFichaAdicionarView>();
            _container.RegisterTypeForNavigation<DavOsFichaAtualizarView>();

            _container.RegisterTypeForNavigation<OrcamentoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<OrcamentoFichaAtualizarView>();
            
            _container.RegisterTypeForNavigation<NotaFiscalEletronicaSaidaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<NotaFiscalEletronicaSaidaFichaAtualizarView>();

            _container.RegisterTypeForNavigation<NotaFiscalServicoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<NotaFiscalServicoFichaAtualizarView>();

            _container.RegisterTypeForNavigation<PreVendaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PreVendaFichaAtualizarView>();

            _container.RegisterTypeForNavigation<NotaManualFichaAdicionarView>();
            _container.RegisterTypeForNavigation<NotaManualFichaAtualizarView>();

            // Namespace-qualified types still register under just their class name. A view here
            // must therefore not share a class name with any other registered view, because the
            // key would point at whichever registration ran last.
            _container.RegisterTypeForNavigation<Otus.Infraestrutura.Views.Estoques.Seriais.SerialListaView>();
            _container.RegisterTypeForNavigation<RelacaoCfopView>();
            _container.RegisterTypeForNavigation<RelacaoImportacaoView>();
            _container.RegisterTypeForNavigation<Base.Views.NaturezasOperacao.NaturezaOperacaoFichaView>();

            // These views come from the Infraestrutura namespace but become navigable through this
            // module's Initialize, just like the module's own views.
            _container.RegisterTypeForNavigation<Infraestrutura.Views.StatusDavOs.StatusDavOsCadastroListaView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.StatusDavOs.StatusDavOsCadastroFichaView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.StatusDavOs.StatusDavOsCadastroFichaAtualizarView>();

            _container.RegisterTypeForNavigation<Base.Views.Itens.Segmentacao.SegmentacaoFichaView>();
            _container.RegisterTypeForNavigation<CompraCombustivelFichaView>();
            
            _container.RegisterTypeForNavigation<ImportarAbastecimentoListaView>();
            _container.RegisterTypeForNavigation<MesclarPagamentosFichaView>();
            
            _container.RegisterTypeForNavigation<Infraestrutura.Views.ObservacoesDadosAdicionais.ObservacaoDadoAdicionalListaView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.ObservacoesDadosAdicionais.ObservacaoDadoAdicionalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<Infraestrutura.Views.ObservacoesDadosAdicionais.ObservacaoDadoAdicionalFichaAtualizarView>();

            _container.RegisterTypeForNavigation<ImportacaoParcialFichaView>();
            _container.RegisterTypeForNavigation<AlterarSituacaoFichaView>();
            _container.RegisterTypeForNavigation<CancelamentoSubstituicaoFichaView>();
            // Any new screen for this module needs a registration line here; otherwise navigation
            // to its name finds no registered type.
            _container.RegisterTypeForNavigation<Infraestrutura.Views.ApoioEstrategicoVendas.ApoioEstrategicoVendaFichaView>();
        }
    }
}
