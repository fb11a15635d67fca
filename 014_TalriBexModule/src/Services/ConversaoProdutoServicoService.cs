/*
 * Converts product and service registration data through a fixed sequence of steps. Each step
 * registers a projection message, asks one injected Montar service to build a list, registers a
 * conversion message, and then asks the same service to save that list.
 * ProcessarConversaoProdutosServicos runs the general steps one after another, awaiting each
 * before starting the next. ProcessarConversaoPosto separately runs the pump and tank steps, and
 * only for POSTO sources. Every step reads the source system type through ObterTipoSistema and
 * returns early for the types it does not apply to. Nothing here catches exceptions, so a failing
 * step stops every later step of the same call.
 */
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Grupos.Persistents;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Persistents;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Util;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;

namespace TalriBex.Module.Services
{
    /// <summary>
    /// Holds no state of its own apart from the injected services, so the same instance can run
    /// either entry point again; any idempotence of a rerun depends entirely on the Montar
    /// services' save methods.
    /// </summary>
    public class ConversaoProdutoServicoService : IConversaoProdutoServicoService
    {
        #region Membros de campo

        /// <summary>
        /// Shared by every step; each step that runs registers exactly two messages through it
        /// (projection, then conversion), and a step that returns early registers none, so the
        /// message log shows which steps were skipped.
        /// </summary>
        private readonly IConversaoMensagemService _conversaoMensagemService;
        private readonly IMontarOperacaoFiscalService _montarOperacaoFiscalService;
        private readonly IMontarTipoPersonalizadoService _montarTipoPersonalizadoService;
        private readonly IMontarTributacaoMunicipalService _montarTributacaoMunicipalService;
        private readonly IMontarTributacaoEstadualService _montarTributacaoEstadualService;
        private readonly IMontarTributacaoIpiService _montarTributacaoIpiService;
        private readonly IMontarTributacaoPisCofinsService _montarTributacaoPisCofinsService;
        private readonly IMontarTributacaoFederalService _montarTributacaoFederalService;
        private readonly IMontarMarcaService _montarMarcaService;
        private readonly IMontarUnidadeMedidaService _montarUnidadeMedidaService;
        /// <summary>
        /// Serves two steps at once: subgroups and groups are both built and saved through this one
        /// service inside ProcessarConversaoGrupo.
        /// </summary>
        private readonly IMontarGrupoService _montarGrupoService;
        private readonly IMontarLinhaColunaGradeService _montarLinhaColunaGradeService;
        private readonly IMontarGradeService _montarGradeService;
        private readonly IMontarImpressoraService _montarImpressoraService;
        private readonly IMontarSetorService _montarSetorService;
        /// <summary>
        /// Used only when the source system type is POSTO, as is the sale price index service
        /// below; for every other type their steps return before touching them.
        /// </summary>
        private readonly IMontarIndiceCalculoPrecoCustoService _montarIndiceCalculoPrecoCustoService;
        private readonly IMontarIndiceCalculoPrecoVendaService _montarIndiceCalculoPrecoVendaService;
        /// <summary>
        /// Used for two lists in sequence, the product components first and then the products and
        /// services themselves.
        /// </summary>
        private readonly IMontarProdutoServicoEmpresaService _montarProdutoServicoEmpresaService;
        private readonly IMontarPromocaoService _montarPromocaoService;
        private readonly IMontarTabelaPrecoService _montarTabelaPrecoService;
        private readonly IMontarKitService _montarKitService;
        private readonly IMontarFatorConversaoService _montarFatorConversaoService;
        /// <summary>
        /// This and the tank service are reached only through ProcessarConversaoPosto, never
        /// through ProcessarConversaoProdutosServicos.
        /// </summary>
        private readonly IMontarBicoService _montarBicoService;
        private readonly IMontarTanqueService _montarTanqueService;

        #endregion Membros de campo

        #region Construtores

        /// <summary>
        /// Receives the dependencies in a different order than the fields are declared, which is
        /// harmless because each one is assigned by name; no null check is made here, so a null
        /// service only fails when a step that is not skipped calls it.
        /// </summary>
        public ConversaoProdutoServicoService(IConversaoMensagemService conversaoMensagemService,
            IMontarOperacaoFiscalService montarOperacaoFiscalService,
            IMontarTipoPersonalizadoService montarTipoPersonalizadoService,
            IMontarTributacaoMunicipalService montarTributacaoMunicipalService,
            IMontarTributacaoEstadualService montarTributacaoEstadualService,
            IMontarTributacaoIpiService montarTributacaoIpiService,
            IMontarTributacaoPisCofinsService montarTributacaoPisCofinsService,
            IMontarTributacaoFederalService montarTributacaoFederalService,
            IMontarMarcaService montarMarcaService,
            IMontarUnidadeMedidaService montarUnidadeMedidaService,
            IMontarGrupoService montarGrupoService,
            IMontarLinhaColunaGradeService montarLinhaColunaGradeService,
            IMontarGradeService montarGradeService,
            IMontarImpressoraService montarImpressoraService,
            IMontarSetorService montarSetorService,
            IMontarProdutoServicoEmpresaService montarProdutoServicoEmpresaService,
            IMontarPromocaoService montarPromocaoService,
            IMontarTabelaPrecoService montarTabelaPrecoService,
            IMontarKitService montarKitService,
            IMontarFatorConversaoService montarFatorConversaoService,
            IMontarBicoService montarBicoService,
            IMontarIndiceCalculoPrecoCustoService montarIndiceCalculoPrecoCustoService,
            IMontarIndiceCalculoPrecoVendaService montarIndiceCalculoPrecoVendaService,
            IMontarTanqueService montarTanqueService)
        {
            // Each of the 24 fields is assigned exactly once, in the constructor, and none is
            // reassigned afterwards because all are readonly.
            _conversaoMensagemService = conversaoMensagemService;
            _montarOperacaoFiscalService = montarOperacaoFiscalService;
            _montarTipoPersonalizadoService = montarTipoPersonalizadoService;
            _montarTributacaoMunicipalService = montarTributacaoMunicipalService;
            _montarTributacaoEstadualService = montarTributacaoEstadualService;
            _montarTributacaoIpiService = montarTributacaoIpiService;
            _montarTributacaoPisCofinsService = montarTributacaoPisCofinsService;
            _montarTributacaoFederalService = montarTributacaoFederalService;
            _montarMarcaService = montarMarcaService;
            _montarUnidadeMedidaService = montarUnidadeMedidaService;
            _montarGrupoService = montarGrupoService;
            _montarLinhaColunaGradeService = montarLinhaColunaGradeService;
            _montarGradeService = montarGradeService;
            _montarImpressoraService = montarImpressoraService;
            _montarSetorService = montarSetorService;
            _montarProdutoServicoEmpresaService = montarProdutoServicoEmpresaService;
            _montarPromocaoService = montarPromocaoService;
            _montarTabelaPrecoService = montarTabelaPrecoService;
            _montarKitService = montarKitService;
            _montarFatorConversaoService = montarFatorConversaoService;
            _montarBicoService = montarBicoService;
            _montarTanqueService = montarTanqueService;
            _montarIndiceCalculoPrecoCustoService = montarIndiceCalculoPrecoCustoService;
            _montarIndiceCalculoPrecoVendaService = montarIndiceCalculoPrecoVendaService;
        }

        #endregion Construtores

        #region Metodos

        /// <summary>
        /// Runs the general conversion steps strictly in this order, each awaited before the next
        /// starts, so a step begins only after the previous one has finished saving. Pumps and
        /// tanks are not part of this sequence and need a separate call to ProcessarConversaoPosto.
        /// </summary>
        public async Task ProcessarConversaoProdutosServicos()
        {
            // Fiscal operations run first and have no system type guard, so they are converted for
            // every source.
            await ProcessarConversaoOperacaoFiscal();
            await ProcessarConversaoTipoPersonalizado();
            await ProcessarConversaoTributacaoMunicipal();
            await ProcessarConversaoTributacaoEstadual();
            await ProcessarConversaoTributacaoIpi();
            await ProcessarConversaoTributacaoPisCofins();
            await ProcessarConversaoTributacaoFederal();
            // Units of measure run for every source type, including NORRONOR, which skips groups
            // and most later catalog steps.
            await ProcessarConversaoUnidadeMedida();
            await ProcessarConversaoMarca();
            await ProcessarConversaoGrupo();
            await ProcessarConversaoLinhaColunaGrade();
            await ProcessarConversaoGrade();
            await ProcessarConversaoImpressora();
            await ProcessarConversaoSetor();
            // The cost and sale price index steps pass their guards only for POSTO sources; for
            // every other type both return without registering any message.
            await ProcessarConversaoIndicesCalculosPrecoCusto();
            await ProcessarConversaoIndicesCalculosPrecoVenda();
            // Products and services have no guard and run for every source type, after all the
            // tax, unit, brand, group, grid, printer, sector and index steps above.
            await ProcessarConversaoProdutoServicoEmpresa();
            await ProcessarConversaoPromocao();
            await ProcessarConversaoTabelaPreco();
            await ProcessarConversaoKit();
            // Conversion factors are the last general step; when it returns, the whole general
            // pipeline has completed.
            await ProcessarConversaoFatorConversao();
        }

        /// <summary>
        /// Parses InformacaoPadrao.TipoSistema into the TipoSistema enum on every call; a guard
        /// that compares against six types calls this up to six times, and no result is cached.
        /// </summary>
        private TipoSistema ObterTipoSistema() => InformacaoPadrao.TipoSistema.StringToEnum<TipoSistema>();

        /// <summary>
        /// A separate public entry point that must be called on its own to convert pumps and tanks;
        /// ProcessarConversaoProdutosServicos never calls it.
        /// </summary>
        public async Task ProcessarConversaoPosto()
        {
            // Only a POSTO source passes this check, since any other type already makes the first
            // comparison true and returns.
            if (ObterTipoSistema() != TipoSistema.POSTO || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP)
                return;

            // Pumps are converted before tanks, and the tank step starts only after the pump list
            // has been saved.
            await ProcessarConversaoBico();
            await ProcessarConversaoTanque();
        }

        /// <summary>
        /// Has no guard, so it runs for every source type as the first step of the general
        /// pipeline.
        /// </summary>
        private async Task ProcessarConversaoOperacaoFiscal()
        {
            // Registered before the list is built, so if building throws, the projection message
            // for this step is already in the log.
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoOperacaoFiscal());
            var operacoesFiscaisProjetadas = await _montarOperacaoFiscalService.MontarListaOperacoesFiscais();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoOperacaoFiscal());
            // Saves exactly the list built above; nothing in this class filters or changes it
            // between building and saving.
            await _montarOperacaoFiscalService.SalvarListaOperacoesFiscais(operacoesFiscaisProjetadas);
        }

        /// <summary>
        /// Custom types are skipped for SMALL, NORRONOR, SIC, IGS and KDS sources. KILAPP sources still
        /// run this step.
        /// </summary>
        private async Task ProcessarConversaoTipoPersonalizado()
        {
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTipoPersonalizado());
            var tiposPersonalizadosProjetados = await _montarTipoPersonalizadoService.MontarListaTiposPersonalizados();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTipoPersonalizado());
            await _montarTipoPersonalizadoService.SalvarListaTiposPersonalizados(tiposPersonalizadosProjetados);
        }

        private async Task ProcessarConversaoTributacaoMunicipal()
        {
            // Municipal taxation is skipped for SMALL, NORRONOR, SIC, IGS, KDS and KILAPP sources.
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTributacaoMunicipal());
            var tributacoesMunicipaisProjetadas = await _montarTributacaoMunicipalService.MontarListaTributacoesMunicipais();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTributacaoMunicipal());
            await _montarTributacaoMunicipalService.SalvarListaTributacoesMunicipais(tributacoesMunicipaisProjetadas);
        }

        /// <summary>
        /// Has no guard, so state taxation is converted for every source type, including KDS and
        /// KILAPP, which skip municipal taxation.
        /// </summary>
        private async Task ProcessarConversaoTributacaoEstadual()
        {
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTributacaoEstadual());
            var tributacoesEstadualProjetadas = await _montarTributacaoEstadualService.MontarListaTributacoesEstaduais();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTributacaoEstadual());
            await _montarTributacaoEstadualService.SalvarListaTributacoesEstaduais(tributacoesEstadualProjetadas);
        }

        /// <summary>
        /// IPI is skipped only for KDS; every other source type, including SMALL, NORRONOR, SIC,
        /// IGS and KILAPP, runs this step.
        /// </summary>
        private async Task ProcessarConversaoTributacaoIpi()
        {
            if ((ObterTipoSistema() == TipoSistema.KDS))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTributacaoIpi());
            var tributacoesIpiProjetadas = await _montarTributacaoIpiService.MontarListaTributacoesIpi();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTributacaoIpi());
            await _montarTributacaoIpiService.SalvarListaTributacoesIpi(tributacoesIpiProjetadas);
        }

        /// <summary>
        /// Same rule as the IPI step: only KDS skips PIS/COFINS.
        /// </summary>
        private async Task ProcessarConversaoTributacaoPisCofins()
        {
            if ((ObterTipoSistema() == TipoSistema.KDS))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTributacaoPisCofins());
            var tributacoesPisCofinsProjetadas = await _montarTributacaoPisCofinsService.MontarListaTributacoesPisCofins();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTributacaoPisCofins());
            await _montarTributacaoPisCofinsService.SalvarListaTributacoesPisCofins(tributacoesPisCofinsProjetadas);
        }

        /// <summary>
        /// Same rule as the IPI and PIS/COFINS steps: only KDS skips federal taxation.
        /// </summary>
        private async Task ProcessarConversaoTributacaoFederal()
        {
            if ((ObterTipoSistema() == TipoSistema.KDS))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTributacaoFederal());
            var tributacoesFederaisProjetadas = await _montarTributacaoFederalService.MontarListaTributacoesFederais();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTributacaoFederal());
            await _montarTributacaoFederalService.SalvarListaTributacoesFederais(tributacoesFederaisProjetadas);
        }

        private async Task ProcessarConversaoMarca()
        {
            // Brands are skipped for SMALL, NORRONOR, IGS and KILAPP. SIC and KDS sources still
            // convert brands.
            if (ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KILAPP)
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoMarca());
            var marcasProjetadas = await _montarMarcaService.MontarListaMarcas();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoMarca());
            await _montarMarcaService.SalvarListaMarcas(marcasProjetadas);
        }

        /// <summary>
        /// Has no guard and runs for every source type.
        /// </summary>
        private async Task ProcessarConversaoUnidadeMedida()
        {
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoUnidadeMedida());
            var unidadesMedidasProjetadas = await _montarUnidadeMedidaService.MontarListaUnidadesMedidas();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoUnidadeMedida());
            await _montarUnidadeMedidaService.SalvarListaUnidadesMedidas(unidadesMedidasProjetadas);
        }

        private async Task ProcessarConversaoGrupo()
        {
            // NORRONOR sources skip both subgroups and groups together.
            if (ObterTipoSistema() == TipoSistema.NORRONOR)
                return;

            // Subgroups are projected and saved before any group is built, and both halves share
            // the single NORRONOR check above.
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoSubGrupo());
            var subgruposProjetados = await _montarGrupoService.MontarListaSubGrupos();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoSubGrupo());
            await _montarGrupoService.SalvarListaSubGrupos(subgruposProjetados);
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoGrupo());
            // Groups are built from the subgroup list projected above, the same object that was
            // just passed to SalvarListaSubGrupos.
            var gruposProjetados = await _montarGrupoService.MontarListaGrupos(subgruposProjetados);
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoGrupo());
            // Registers four messages in total for this step, two for subgroups and two for
            // groups.
            await _montarGrupoService.SalvarListaGrupos(gruposProjetados);
        }

        private async Task ProcessarConversaoLinhaColunaGrade()
        {
            // Grid rows and columns are skipped for SMALL, NORRONOR, SIC, IGS, KDS and KILAPP sources.
            // The grid step below uses the same list of sources.
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoLinhaColunaGrade());
            var linhasColunasProjetadas = await _montarLinhaColunaGradeService.MontarListaLinhasColunas();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoLinhaColunaGrade());
            await _montarLinhaColunaGradeService.SalvarListaLinhasColunas(linhasColunasProjetadas);
        }

        /// <summary>
        /// Runs after the row and column step in the main sequence and skips the same six source
        /// types, so the two steps either both run or both return.
        /// </summary>
        private async Task ProcessarConversaoGrade()
        {
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoGrade());
            var gradesProjetadas = await _montarGradeService.MontarListaGrades();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoGrade());
            await _montarGradeService.SalvarListaGrades(gradesProjetadas);
        }

        /// <summary>
        /// Printers skip the same six source types as the grid steps; any other type, such as
        /// POSTO, converts them.
        /// </summary>
        private async Task ProcessarConversaoImpressora()
        {
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoImpressora());
            var impressorasProjetadas = await _montarImpressoraService.MontarListaImpressoras();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoImpressora());
            await _montarImpressoraService.SalvarListaImpressoras(impressorasProjetadas);
        }

        /// <summary>
        /// Sectors use the same six-type exclusion as printers and grids.
        /// </summary>
        private async Task ProcessarConversaoSetor()
        {
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoSetor());
            var setoresProjetados = await _montarSetorService.MontarListaSetores();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoSetor());
            await _montarSetorService.SalvarListaSetores(setoresProjetados);
        }

        /// <summary>
        /// Only a POSTO source passes this guard, because any other type already makes the first
        /// comparison true.
        /// </summary>
        private async Task ProcessarConversaoIndicesCalculosPrecoCusto()
        {
            if ((ObterTipoSistema() != TipoSistema.POSTO || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoIndicesCalculosPrecoCusto());
            var indicesCalculosPrecoCustoProjetados = await _montarIndiceCalculoPrecoCustoService.MontarListaIndicesCalculosPrecoCusto();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoIndicesCalculosPrecoCusto());
            await _montarIndiceCalculoPrecoCustoService.SalvarListaIndicesCalculosPrecoCusto(indicesCalculosPrecoCustoProjetados);
        }

        /// <summary>
        /// Uses the same POSTO-only guard as the cost price index step.
        /// </summary>
        private async Task ProcessarConversaoIndicesCalculosPrecoVenda()
        {
            if ((ObterTipoSistema() != TipoSistema.POSTO || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoIndicesCalculosPrecoVenda());
            var indicesCalculosPrecoVendaProjetados = await _montarIndiceCalculoPrecoVendaService.MontarListaIndicesCalculosPrecoVenda();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoIndicesCalculosPrecoVenda());
            await _montarIndiceCalculoPrecoVendaService.SalvarListaIndicesCalculosPrecoVenda(indicesCalculosPrecoVendaProjetados);
        }

        /// <summary>
        /// Has no guard, so products and services are converted for every source type. It saves two
        /// lists in sequence, components and then products.
        /// </summary>
        private async Task ProcessarConversaoProdutoServicoEmpresa()
        {
            // A single projection message covers both the component list and the product list; no
            // conversion message is registered before the components are saved.
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoProdutoServicoEmpresa());
            var produtosServicosEmpresaProjetados = await _montarProdutoServicoEmpresaService.MontarListaComponentesProdutosEServicosEmpresa();
            await _montarProdutoServicoEmpresaService.SalvarListaComponentesProdutosServicosEmpresa(produtosServicosEmpresaProjetados);
            // The product list is built only after the component save has completed, because the
            // save is awaited first.
            var produtoServicoEmpresaProjetados = await _montarProdutoServicoEmpresaService.MontarListaProdutosEServicosEmpresa();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoProdutoServicoEmpresa());
            // Saves the products after the one conversion message registered for this step.
            await _montarProdutoServicoEmpresaService.SalvarListaProdutosEServicosEmpresa(produtoServicoEmpresaProjetados);
        }

        private async Task ProcessarConversaoPromocao()
        {
            // Promotions are skipped for SMALL, NORRONOR, SIC, IGS, KDS and KILAPP.
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoPromocao());
            var promocoesProjetadas = await _montarPromocaoService.MontarListaPromocoes();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoPromocao());
            await _montarPromocaoService.SalvarListaPromocoes(promocoesProjetadas);
        }

        /// <summary>
        /// Price tables skip the same six source types as promotions and kits.
        /// </summary>
        private async Task ProcessarConversaoTabelaPreco()
        {
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTabelaPreco());
            var tabelaPrecoProjetadas = await _montarTabelaPrecoService.MontarListaTabelasPreco();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTabelaPreco());
            await _montarTabelaPrecoService.SalvarListaTabelasPreco(tabelaPrecoProjetadas);
        }

        private async Task ProcessarConversaoKit()
        {
            // Kits are skipped for SMALL, NORRONOR, SIC, IGS, KDS and KILAPP.
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoKit());
            var kitsProjetadas = await _montarKitService.MontarListaKits();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoKit());
            await _montarKitService.SalvarListaKits(kitsProjetadas);
        }

        /// <summary>
        /// Conversion factors skip the same six source types as the grid, printer, sector,
        /// promotion, price table and kit steps.
        /// </summary>
        private async Task ProcessarConversaoFatorConversao()
        {
            if ((ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP))
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoFatorConversao());
            var fatoresConversaoProjetadas = await _montarFatorConversaoService.MontarListaFatoresConversao();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoFatorConversao());
            await _montarFatorConversaoService.SalvarListaFatoresConversao(fatoresConversaoProjetadas);
        }

        private async Task ProcessarConversaoBico()
        {
            // Pump conversion excludes SMALL, NORRONOR, SIC, IGS, KDS and KILAPP. When called through
            // ProcessarConversaoPosto, only POSTO reaches this point.
            if (ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP)
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoBico());
            var bicosProjetadas = await _montarBicoService.MontarListaBicos();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoBico());
            await _montarBicoService.SalvarListaBicos(bicosProjetadas);
        }

        /// <summary>
        /// Uses the same six-type exclusion as the pump step; reached through
        /// ProcessarConversaoPosto, only a POSTO source gets past it, and it runs only after the
        /// pump list has been saved.
        /// </summary>
        private async Task ProcessarConversaoTanque()
        {
            if (ObterTipoSistema() == TipoSistema.SMALL || ObterTipoSistema() == TipoSistema.NORRONOR || ObterTipoSistema() == TipoSistema.SIC || ObterTipoSistema() == TipoSistema.IGS || ObterTipoSistema() == TipoSistema.KDS || ObterTipoSistema() == TipoSistema.KILAPP)
                return;

            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoTanque());
            var tanquesProjetados = await _montarTanqueService.MontarListaTanques();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoTanque());
            await _montarTanqueService.SalvarListaTanques(tanquesProjetados);
        }

        #endregion Metodos
    }
}
