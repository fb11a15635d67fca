/*
 * Makes the product-and-service screens available to Prism navigation as an on-demand module that
 * depends on several other named modules. Prism builds the class through the Unity container,
 * which hands in the container and the module manager. The constructor keeps the container and
 * asks for the label module to be loaded. Initialize then registers every view of this area with
 * that container under its type name, so other code can open each screen by that name.
 */
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Views.Estoques.Grades;
using Otus.Infraestrutura.Views.Estoques.Lotes;
using Otus.Infraestrutura.Views.Estoques.Seriais;
using Otus.Modulo.ProdutosServicos.Views;
using Otus.Modulo.ProdutosServicos.Views.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using Otus.Modulo.ProdutosServicos.Views.AlteracoesPreco;
using Otus.Modulo.ProdutosServicos.Views.ControleVasilhames;
using Otus.Modulo.ProdutosServicos.Views.Estoques;
using Otus.Modulo.ProdutosServicos.Views.Imagens;
using Otus.Modulo.ProdutosServicos.Views.Impressoras;
using Otus.Modulo.ProdutosServicos.Views.InformacoesExtras;
using Otus.Modulo.ProdutosServicos.Views.InformacoesNutricionais;
using Otus.Modulo.ProdutosServicos.Views.Linhas;
using Otus.Modulo.ProdutosServicos.Views.Localizacoes;
using Otus.Modulo.ProdutosServicos.Views.OutrasInformacoes;
using Otus.Modulo.ProdutosServicos.Views.PlanosContaContabil;
using Otus.Modulo.ProdutosServicos.Views.RelacaoProdutoFornecedor;
using Otus.Modulo.ProdutosServicos.Views.SaldosIcmsStRetido;
using Otus.Modulo.ProdutosServicos.Views.SubGrupos;
using Otus.Modulo.ProdutosServicos.Views.UnidadeMedida;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ProdutosServicos
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup; it loads only when requested by
    /// name, and each ModuleDependency string must match another module's ModuleName exactly so
    /// that module is loaded first.
    /// </summary>
    [Module(ModuleName = "ProdutoServicoModulo", OnDemand = true)]
    [ModuleDependency("NCMNBSModulo")]
    [ModuleDependency("MarcaModulo")]
    [ModuleDependency("SetorModulo")]
    [ModuleDependency("TipoPersonalizadoModulo")]
    [ModuleDependency("GradeModulo")]
    [ModuleDependency("CalculoPrecoVendaModulo")]
    [ModuleDependency("CalculoPrecoCustoModulo")]
    [ModuleDependency("TributacaoMunicipalModulo")]
    [ModuleDependency("TributacaoIbsCbsModulo")]
    [ModuleDependency("TributacaoEstadualModulo")]
    [ModuleDependency("TributacaoFederalModulo")]
    [ModuleDependency("RelatorioModulo")]
    [ModuleDependency("FaseProducaoModulo")]
    [ModuleDependency("CustoModulo")]
    [ModuleDependency("SimuladorCustoModulo")]
    public class ProdutoServicoModulo : IModule
    {
        /// <summary>
        /// Set once by the constructor and used later by Initialize to register the views; it is
        /// the same container Prism used to build this module.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="container">objeto container</param>
        public ProdutoServicoModulo(IUnityContainer container, IModuleManager moduleManager)
        {
            _container = container;
            // EtiquetaModulo is requested here in the constructor rather than declared as a
            // ModuleDependency, so its load is started while this module is being built, before
            // Initialize runs.
            moduleManager.LoadModule("EtiquetaModulo");
        }

        /// <summary>
        /// Inicializa o modulo
        /// </summary>
        public void Initialize()
        {
            //produtos e servicos
            _container.RegisterTypeForNavigation<ProdutosServicosView>();
            // With no explicit name, RegisterTypeForNavigation uses the class name as the
            // navigation key, so renaming any view class here changes the string that callers must
            // use to open it.
            _container.RegisterTypeForNavigation<ProdutoServicoListaView>();
            _container.RegisterTypeForNavigation<ProdutoServicoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ProdutoServicoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<ProdutoServicoSubGrupoListaView>();
            _container.RegisterTypeForNavigation<AlteracaoPrecoFichaAtualizarView>();
            // Lote, grade and serial screens are registered under the same rule even though their
            // namespaces are imported from infrastructure views, so navigation to them works once
            // this module is loaded.
            _container.RegisterTypeForNavigation<LoteFichaView>();
            _container.RegisterTypeForNavigation<GradeFichaView>();
            _container.RegisterTypeForNavigation<SerialFichaView>();
            _container.RegisterTypeForNavigation<RelacaoProdutoFornecedorFichaView>();
            _container.RegisterTypeForNavigation<ImpressoraListaView>();
            _container.RegisterTypeForNavigation<ImpressoraFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ImpressoraFichaAtualizarView>();
            _container.RegisterTypeForNavigation<UnidadeMedidaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ProdutosServicosOutrasInformacoesFichaView>();
            _container.RegisterTypeForNavigation<ProdutosServicosImagemFichaView>();
            _container.RegisterTypeForNavigation<ControleVasilhamesFichaView>();
            _container.RegisterTypeForNavigation<ProdutosServicosVisualizarEstoqueFichaView>();
            _container.RegisterTypeForNavigation<LocalizacaoListaView>();
            _container.RegisterTypeForNavigation<LocalizacaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<LinhaListaView>();
            _container.RegisterTypeForNavigation<LinhaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PlanoContaContabilListaView>();
            _container.RegisterTypeForNavigation<PlanoContaContabilFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PlanoContaContabilFichaAtualizarView>();
            _container.RegisterTypeForNavigation<AjusteEInformacaoValorProvenienteDocumentoFiscalListaView>();
            _container.RegisterTypeForNavigation<AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<AjusteEInformacaoValorProvenienteDocumentoFiscalFichaAtualizarView>();
            _container.RegisterTypeForNavigation<GerenciarIcmsStRetidoFichaView>();
            _container.RegisterTypeForNavigation<ProdutoServicoFichaConsultaView>();
            _container.RegisterTypeForNavigation<ConsultarProdutoSimilarFichaView>();
            // Each tax area (state, IBS/CBS, IS, federal) has its own consultation screen, and
            // each one is reachable by its own type name.
            _container.RegisterTypeForNavigation<ConsultarTributacaoEstadualIMendesFichaView>();
            _container.RegisterTypeForNavigation<ConsultarTributacaoIbsCbsIMendesFichaView>();
            _container.RegisterTypeForNavigation<ConsultarTributacaoIsIMendesFichaView>();
            _container.RegisterTypeForNavigation<ConsultarTributacaoFederalIMendesFichaView>();
            // informacoes nutricionais
            _container.RegisterTypeForNavigation<InformacaoNutricionalListaView>();
            _container.RegisterTypeForNavigation<InformacaoNutricionalFichaAdicionarView>();
            _container.RegisterTypeForNavigation<InformacaoNutricionalFichaAtualizarView>();
            // Extra-information screens follow the nutritional ones with the same pattern: a list
            // view, an add view and an update view.
            _container.RegisterTypeForNavigation<InformacaoExtraListaView>();
            _container.RegisterTypeForNavigation<InformacaoExtraFichaAdicionarView>();
            _container.RegisterTypeForNavigation<InformacaoExtraFichaAtualizarView>();

            // This comparison screen is registered last, apart from the other groups; if it were
            // removed, navigating to its name would fail.
            _container.RegisterTypeForNavigation<ComparacaoPedidoCompraFichaView>();
        }
    }
}
