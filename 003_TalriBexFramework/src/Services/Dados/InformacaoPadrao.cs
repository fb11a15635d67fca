/*
 * Holds process-wide cached reference data and defaults for one selected company in public static
 * fields, filled by the Carregar methods through a shared instance. Callers get the instance from
 * Init, pass it repositories with SetarRepository overloads, and then chain Carregar calls, since
 * every method returns the same instance. Most loaders return early when their cache is already
 * filled, so each source is queried at most once until Dispose clears the fields. Some loaders
 * read state that others fill, so call order matters: CarregarNcmsNbs reads EmpresaSelecionada,
 * which CarregarEmpresas sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace TalriBex.Framework.Services.Dados
{
    /// <summary>
    /// Static caches are shared by all code in the process. Instances only carry the repositories
    /// that the loaders read from.
    /// </summary>
    public class InformacaoPadrao : IDisposable
    {
        /// <summary>
        /// The shared instance that Init creates and returns. Dispose does not clear it, so
        /// repositories set earlier stay on it.
        /// </summary>
        private static InformacaoPadrao _informacaoPadrao;
        /// <summary>
        /// Used only by CarregarNcmsNbs. Only the six-parameter SetarRepository overload sets it.
        /// </summary>
        private NCMNBSService _ncmNbsService;

        /// <summary>
        /// Set only through SetarTipoSistema and cleared by Dispose. Nothing in this class reads
        /// it.
        /// </summary>
        public static string TipoSistema = null;

        /// <summary>
        /// Filled by CarregarEmpresas from the first emitter found. The two IBGE codes below fall
        /// back to 0 when no company is loaded.
        /// </summary>
        public static int RegimeTributarioEmpresaSelecionada = 0;
        public static int MunicipioCodigoIbgeEmpresaSelecionada = 0;
        public static int UfCodigoIbgeEmpresaSelecionada = 0;

        /// <summary>
        /// CarregarNcmsNbs picks these defaults by fixed code from the loaded list. Each stays null
        /// if the list has no entry with that code.
        /// </summary>
        public static NCMNBS NcmPadrao = null;
        public static NCMNBS NbsPadrao = null;
        public static UnidadeMedida UnidadeMedidaPadrao = null;
        public static int CodigoAtividadePadrao = 0;
        public static string TributacaoIpiPadrao = null;
        public static string TributacaoPisCofinsPadrao = null;
        public static string TributacaoEstadualPadrao = null;
        public static string TributacaoFederalPadrao = null;
        public static string TributacaoMunicipalPadrao = null;
        public static string UsuarioReferencia = null;
        public static string UsuarioPadrao = null;
        public static EspeciePagamento EspeciePagamentoPadrao = null;
        public static PlanoConta PlanoContaEntradaPadrao = null;
        public static PlanoConta PlanoContaSaidaPadrao = null;
        public static CentroCusto CentroCustoPadrao = null;
        public static Conta ContaPadrao = null;
        public static Pessoa EmpresaSelecionada = null;
        public static PessoaHistorico EmpresaHistorico = null;
        public static Pessoa PessoaEmitente = null;
        public static Pessoa PessoaConsumidor = null;

        /// <summary>
        /// Starts as an empty sequence, not null, so the Any() guard in CarregarEmpresas works
        /// before any load.
        /// </summary>
        public static IEnumerable<Pessoa> Empresas = Enumerable.Empty<Pessoa>();

        /// <summary>
        /// Each lookup starts empty so that its loader's Any() guard sees nothing loaded. The key
        /// selectors never run on an empty sequence, so nested members such as Cfop.Codigo are not
        /// evaluated here.
        /// </summary>
        public static ILookup<string, NCMNBS> NcmsNbs = Enumerable
            .Empty<NCMNBS>().ToLookup(n => n.Codigo);

        public static ILookup<int, CodigoAtividade> CodigosAtividade = Enumerable
            .Empty<CodigoAtividade>().ToLookup(n => n.Codigo);

        /// <summary>
        /// Each entry is (accent-free upper-case name, UF abbreviation, IBGE code), keyed by the
        /// name. A municipality name found in two UFs yields two tuples under one key, and Item2
        /// tells them apart.
        /// </summary>
        public static ILookup<string, Tuple<string, string, int>> Municipios = Enumerable
            .Empty<Tuple<string, string, int>>().ToLookup(n => n.Item1);

        /// <summary>
        /// Keyed by UF abbreviation, with the IBGE code as the pair's Key and the abbreviation
        /// again as its Value.
        /// </summary>
        public static ILookup<string, KeyValuePair<int, string>> Ufs = Enumerable
            .Empty<KeyValuePair<int, string>>().ToLookup(n => n.Value);

        /// <summary>
        /// Maps each CFOP code to itself, so callers can test a code's existence with Contains.
        /// </summary>
        public static ILookup<int, int> CodigosCfops = Enumerable
            .Empty<int>().ToLookup(n => n);
        
        /// <summary>
        /// Keyed by CFOP code, so one code can return several fiscal operations.
        /// </summary>
        public static ILookup<int, OperacaoFiscal> OperacoesFiscais = Enumerable
            .Empty<OperacaoFiscal>().ToLookup(n => n.Cfop.Codigo);

        public static ILookup<int, EspeciePagamento> EspeciesPagamento = Enumerable
            .Empty<EspeciePagamento>().ToLookup(e => e.Codigo);

        // PlanoConta
        public static ILookup<string, PlanoConta> PlanosConta = Enumerable
            .Empty<PlanoConta>().ToLookup(e => e.Id.ToString());

        /// <summary>
        /// Keys are the entity Id as a string, so callers must look up with the same string form of
        /// the Id.
        /// </summary>
        public static ILookup<string, CentroCusto> CentrosCusto = Enumerable
            .Empty<CentroCusto>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, Conta> Contas = Enumerable
            .Empty<Conta>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, Perfil> Perfis = Enumerable
            .Empty<Perfil>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, FatorConversao> FatoresConversao = Enumerable
            .Empty<FatorConversao>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, TabelaPreco> TabelasPreco = Enumerable
            .Empty<TabelaPreco>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, FormaPagamento> FormasPagamento = Enumerable
            .Empty<FormaPagamento>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, Objeto> Objetos = Enumerable
            .Empty<Objeto>().ToLookup(e => e.Id.ToString());

        // Usuarios
        public static ILookup<string, UsuarioBase> Usuarios = Enumerable
            .Empty<UsuarioBase>().ToLookup(e => e.PessoaReferencia.ToString());

        public static ILookup<string, Pessoa> Pessoas = Enumerable
            .Empty<Pessoa>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, ProdutoServicoEmpresa> ProdutosServicosEmpresa = Enumerable
            .Empty<ProdutoServicoEmpresa>().ToLookup(e => e.Id.ToString());

        public static ILookup<string, Bico> Bicos = Enumerable
            .Empty<Bico>().ToLookup(e => e.Id.ToString());

        /// <summary>
        /// Keyed by int arrays. Under the default comparer, arrays compare by reference, so a
        /// lookup matches only the exact array instance used as the key, not an equal array built
        /// elsewhere.
        /// </summary>
        public static ILookup<int[], Bomba> Bombas = Enumerable
            .Empty<Bomba>()
            .ToLookup(e => e.Bicos.Select(b => b.Numero).ToArray());

        public static ILookup<int[], Tanque> Tanques = Enumerable
            .Empty<Tanque>()
            .ToLookup(e => e.Bombas.Select(b => b.Numero).ToArray());
        
        /// <summary>
        /// No loader here fills this lookup, and Dispose does not reset it.
        /// </summary>
        public static ILookup<string, Parcela> Parcelas = Enumerable
            .Empty<Parcela>().ToLookup(e => e.Id.ToString());

        /// <summary>
        /// The repositories stay null until a SetarRepository overload assigns them. A loader that
        /// reads one that was never set dereferences null.
        /// </summary>
        private IPessoaRepositoryRead _pessoaRepositoryRead;

        private IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private IRepositoryRead<TributacaoMunicipal> _tributacaoMunicipalRepositoryRead;
        private IRepositoryRead<TributacaoFederal> _tributacaoFederalRepositoryRead;
        private IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.TributacaoIPI> _tributacaoIpiRepositoryRead;
        private IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryRead;
        private IRepositoryRead<PlanoConta> _planoContaRepositoryRead;
        private IRepositoryRead<CentroCusto> _centroCustoRepositoryRead;
        private IRepositoryRead<Conta> _contaRepositoryRead;
        private IUsuarioRepositoryRead _usuarioRepositoryRead;
        private IRepositoryRead<Objeto> _objetoRepositoryRead;
        private IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
       
        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance on every
        /// later call.
        /// </summary>
        public static InformacaoPadrao Init()
        {
            return _informacaoPadrao ?? (_informacaoPadrao = new InformacaoPadrao());
        }

        /// <summary>
        /// Each overload assigns only its own parameters and leaves the other repositories as they
        /// were. Because the instance is shared, an earlier caller's repositories stay in place
        /// unless a later call replaces them.
        /// </summary>
        public InformacaoPadrao SetarRepository(
            IRepositoryRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryRead<CentroCusto> centroCustoRepositoryRead)
        {
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            return this;
        }

        /// <summary>
        /// Sets only the person repository, which CarregarEmpresas and CarregarPessoas read.
        /// </summary>
        public InformacaoPadrao SetarRepository(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            return this;
        }

        /// <summary>
        /// Covers both the company load and CarregarOperacoesFiscais in one call.
        /// </summary>
        public InformacaoPadrao SetarRepository(
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            return this;
        }

        /// <summary>
        /// Supplies what CarregarTributacoesEstadual, CarregarTributacoesFederal,
        /// CarregarTributacoesMunicipal, CarregarUnidadesMedidas and CarregarNcmsNbs read. It is
        /// the only way to set the NCM/NBS service.
        /// </summary>
        public InformacaoPadrao SetarRepository(
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
            IRepositoryRead<TributacaoFederal> tributacaoFederalRepositoryRead,
            IRepositoryRead<TributacaoMunicipal> tributacaoMunicipalRepositoryRead,
            IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead,
            NCMNBSService ncmNbsService)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _tributacaoMunicipalRepositoryRead = tributacaoMunicipalRepositoryRead;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
            _ncmNbsService = ncmNbsService;
            return this;
        }

        /// <summary>
        /// Sets only the fiscal operation repository and leaves the person repository unchanged.
        /// </summary>
        public InformacaoPadrao SetarRepository(IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            return this;
        }

        /// <summary>
        /// Adds the object repository that CarregarObjetos reads.
        /// </summary>
        public InformacaoPadrao SetarRepository(
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<Objeto> objetoRepositoryRead)
        {
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
            return this;
        }

        /// <summary>
        /// The parameter order is PIS/COFINS then IPI, which is the reverse of the field
        /// assignments below. A swapped argument fails to compile, because the two generic types
        /// differ.
        /// </summary>
        public InformacaoPadrao SetarRepository(
            IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS> tributacaoPisCofinsRead,
            IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.TributacaoIPI> tributacaoIpiRepositoryRead)
        {
            _tributacaoIpiRepositoryRead = tributacaoIpiRepositoryRead;
            _tributacaoPisCofinsRepositoryRead = tributacaoPisCofinsRead;
            return this;
        }
        
        /// <summary>
        /// Sets the repository that CarregarUsuarios reads.
        /// </summary>
        public InformacaoPadrao SetarRepository(IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
            return this;
        }

        /// <summary>
        /// Sets everything the financial loaders and the company and user loaders need in one call.
        /// </summary>
        public InformacaoPadrao SetarRepository(IRepositoryRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryRead<Conta> contaRepositoryRead,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            return this;
        }

        /// <summary>
        /// Loads the emitter companies once. The first one found becomes the selected company, the
        /// emitter, and the source of its history, its tax regime and its UF and municipality IBGE
        /// codes.
        /// </summary>
        public InformacaoPadrao CarregarEmpresas()
        {
            // When earlier companies are present, nothing is reloaded. An empty result leaves
            // Empresas empty, so the next call queries again.
            if (Empresas.Any())
                return this;

            // Pessoas that match the emitter specification. Select(e => e) passes each item
            // through unchanged.
            var empresas = _pessoaRepositoryRead
                .Find(PessoaSpecifications.PorEmitente()).Select(e => e);
            var empresa = empresas.FirstOrDefault();

            // With no company found, the history is null and the null-conditional chains below
            // leave the IBGE codes at 0.
            EmpresaHistorico = empresa?.ObterPessoaHistorico();
            PessoaEmitente = empresa;
            Empresas = empresas;
            EmpresaSelecionada = empresa;
            // Reads the tax regime code through the emitter type of the company.
            RegimeTributarioEmpresaSelecionada = empresa.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Emitente>().RegimeTributario.Codigo;
            UfCodigoIbgeEmpresaSelecionada = empresa?.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge ?? 0;
            MunicipioCodigoIbgeEmpresaSelecionada = empresa?.Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge ?? 0;
            return this;
        }

        /// <summary>
        /// Loads every CFOP code from the value-object service into a self-keyed lookup. An empty
        /// result means the next call loads again.
        /// </summary>
        public InformacaoPadrao CarregarCfops()
        {
            if (CodigosCfops.Any())
                return this;

            CodigosCfops = ValueObjectService<CFOP, CFOPValueObjectRepository>.ObterTodos()
                .Select(c => c.Codigo).ToLookup(c => c);

            return this;
        }

        public InformacaoPadrao CarregarOperacoesFiscais()
        {
            // The specification accepts every fiscal operation, so all of them are grouped by CFOP
            // code.
            if (!OperacoesFiscais.Any())
                OperacoesFiscais = _operacaoFiscalRepositoryRead
                    .Find(new DirectSpecification<OperacaoFiscal>(o => true))
                    .Select(x => x).ToLookup(o => o.Cfop.Codigo);

            return this;
        }

        /// <summary>
        /// Requires CarregarEmpresas to have run, because the search uses the selected company's UF
        /// IBGE code.
        /// </summary>
        public InformacaoPadrao CarregarNcmsNbs()
        {
            if (NcmsNbs.Any())
                return this;

            // An empty search text is passed together with the UF code. The result's Lista holds
            // the items that the lookup and defaults are built from.
            var ncmsNbs = _ncmNbsService.PesquisarNCMNBS(string.Empty, EmpresaSelecionada.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                .Lista;
            
            NcmsNbs = ncmsNbs.ToLookup(n => n.Codigo);
            // Both defaults come from the same list. A code that is absent leaves its default
            // null, while the lookup still counts as loaded.
            NcmPadrao = ncmsNbs.FirstOrDefault(n => n.Codigo == "00000000");
            NbsPadrao = ncmsNbs.FirstOrDefault(n => n.Codigo == "00");

            return this;
        }

        /// <summary>
        /// The first code returned becomes the default, or 0 when the service returns none.
        /// </summary>
        public InformacaoPadrao CarregarCodigosAtividade()
        {
            if (CodigosAtividade.Any())
                return this;

            var codigosAtividade = ValueObjectService<CodigoAtividade, CodigoAtividadeValueObjectRepository>.ObterTodos();

            CodigosAtividade = codigosAtividade
                .ToLookup(c => c.Codigo);
            CodigoAtividadePadrao = codigosAtividade.FirstOrDefault()?.Codigo ?? 0;
            return this;
        }

        /// <summary>
        /// Each tax loader keeps only the Id, as a string, of the first record the accept-all
        /// specification returns. A null or empty default triggers a new query, so a table with no
        /// records is queried on every call.
        /// </summary>
        public InformacaoPadrao CarregarTributacoesIpi()
        {
            if (!string.IsNullOrEmpty(TributacaoIpiPadrao))
                return this;
            
            TributacaoIpiPadrao = _tributacaoIpiRepositoryRead.Find(new DirectSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI.TributacaoIPI>(t => true))
                .FirstOrDefault()?.Id.ToString();

            return this;
        }

        /// <summary>
        /// Same pattern as the IPI loader, reading the PIS/COFINS repository.
        /// </summary>
        public InformacaoPadrao CarregarTributacoesPisCofins()
        {
            if (!string.IsNullOrEmpty(TributacaoPisCofinsPadrao))
                return this;
            
            TributacaoPisCofinsPadrao = _tributacaoPisCofinsRepositoryRead.Find(
                new DirectSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.TributacaoPISCOFINS>(t => true))
                .FirstOrDefault()?.Id.ToString();
            return this;
        }

        /// <summary>
        /// Same pattern, reading the municipal tax repository.
        /// </summary>
        public InformacaoPadrao CarregarTributacoesMunicipal()
        {
            if (!string.IsNullOrEmpty(TributacaoMunicipalPadrao))
                return this;
            
            TributacaoMunicipalPadrao = _tributacaoMunicipalRepositoryRead.Find(
                    new DirectSpecification<TributacaoMunicipal>(t => true))
                .FirstOrDefault()?.Id.ToString();
            return this;
        }

        /// <summary>
        /// Same pattern, reading the federal tax repository.
        /// </summary>
        public InformacaoPadrao CarregarTributacoesFederal()
        {
            if (!string.IsNullOrEmpty(TributacaoFederalPadrao))
                return this;
            
            TributacaoFederalPadrao = _tributacaoFederalRepositoryRead.Find(
                    new DirectSpecification<TributacaoFederal>(t => true))
                .FirstOrDefault()?.Id.ToString();
            return this;
        }

        /// <summary>
        /// Same pattern, reading the state tax repository.
        /// </summary>
        public InformacaoPadrao CarregarTributacoesEstadual()
        {
            if (!string.IsNullOrEmpty(TributacaoEstadualPadrao))
                return this;
            
            TributacaoEstadualPadrao = _tributacaoEstadualRepositoryRead.Find(
                    new DirectSpecification<TributacaoEstadual>(t => true))
                .FirstOrDefault()?.Id.ToString();
            return this;
        }

        /// <summary>
        /// Flattens every plan through Obter into one materialized list. The defaults and the
        /// lookup are then built from that same list.
        /// </summary>
        public InformacaoPadrao CarregarPlanoContas()
        {
            if (PlanosConta.Any())
                return this;

            var planoContas = _planoContaRepositoryRead
                .Find(new DirectSpecification<PlanoConta>(p => true))
                .SelectMany(p => p.Obter()).ToList();
            // A plan typed EntradaSaida qualifies for both defaults, so one plan can end up as
            // both the entry and exit default when it comes first.
            PlanoContaEntradaPadrao = planoContas.FirstOrDefault(
                p => p.Tipo == TipoPlanoConta.Entrada || p.Tipo == TipoPlanoConta.EntradaSaida);
            PlanoContaSaidaPadrao = planoContas.FirstOrDefault(
                p => p.Tipo == TipoPlanoConta.Saida || p.Tipo == TipoPlanoConta.EntradaSaida);
            PlanosConta = planoContas
                .ToLookup(p => p.Id.ToString());

            return this;
        }

        /// <summary>
        /// Same flattening as the plans. The first cost center in the flattened list becomes the
        /// default.
        /// </summary>
        public InformacaoPadrao CarregarCentroCustos()
        {
            if (CentrosCusto.Any())
                return this;

            var centroCustos = _centroCustoRepositoryRead
                .Find(new DirectSpecification<CentroCusto>(p => true))
                .SelectMany(c => c.Obter()).ToList();
            CentroCustoPadrao = centroCustos.FirstOrDefault();
            CentrosCusto = centroCustos
                .ToLookup(p => p.Id.ToString());

            return this;
        }

        /// <summary>
        /// The first account returned becomes the default. The same result is then grouped by Id.
        /// </summary>
        public InformacaoPadrao CarregarContas()
        {
            if (Contas.Any())
                return this;
            
            var contas = _contaRepositoryRead
                .Find(new DirectSpecification<Conta>(p => true));
            ContaPadrao = contas.FirstOrDefault();
            Contas = contas.ToLookup(p => p.Id.ToString());

            return this;
        }

        /// <summary>
        /// The guard checks the consumer, not a lookup, so a missing consumer makes each call query
        /// again.
        /// </summary>
        public InformacaoPadrao CarregarPessoas()
        {
            if (PessoaConsumidor != null)
                return this;
            
            // Chooses the first Pessoa whose runtime type is Consumidor.
            PessoaConsumidor = _pessoaRepositoryRead
                .Find(new DirectSpecification<Pessoa>(u => u is Consumidor))
                .FirstOrDefault();
            return this;
        }

        /// <summary>
        /// Has no early-return guard, so every call reads the users again and replaces the lookup
        /// and both defaults.
        /// </summary>
        public InformacaoPadrao CarregarUsuarios(bool pessoa = true)
        {
            var usuario = _usuarioRepositoryRead.Find(new DirectSpecification<UsuarioBase>(x => true)).ToList();
            
            // With pessoa true (the default) users are keyed by PessoaReferencia, otherwise by
            // their own Id. Callers must use the same key type that was used for the last load.
            Usuarios = pessoa 
                ? usuario.ToLookup(u => u.PessoaReferencia.ToString())
                : usuario.ToLookup(u => u.Id.ToString());

            // Both defaults come from the first user of the same materialized list. With no users,
            // both become null.
            UsuarioPadrao = usuario.FirstOrDefault()?.Nome;
            UsuarioReferencia = usuario.FirstOrDefault()?.Id.ToString();

            return this;
        }

        /// <summary>
        /// The default kind is the one with code 1, taken from the value-object service apart from
        /// the lookup.
        /// </summary>
        public InformacaoPadrao CarregarEspeciesPagamento()
        {
            if (EspeciesPagamento.Any())
                return this;

            EspeciePagamentoPadrao = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1);

            // The lookup is built from the repository's Dados collection, keyed by payment kind
            // code.
            EspeciesPagamento = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados
                .ToLookup(e => e.Codigo);

            return this;
        }

        /// <summary>
        /// Loads every object once and keys it by Id string. An empty result leaves the lookup
        /// empty, so the next call loads again.
        /// </summary>
        public InformacaoPadrao CarregarObjetos()
        {
            if (!Objetos.Any())
                Objetos = _objetoRepositoryRead
                    .Find(new DirectSpecification<Objeto>(u => true))
                    .ToLookup(p => p.Id.ToString());

            return this;
        }

        /// <summary>
        /// Only the unit with abbreviation "UN" is kept as the default. Without one the default
        /// stays null and the query runs again next time.
        /// </summary>
        public InformacaoPadrao CarregarUnidadesMedidas()
        {
            if (UnidadeMedidaPadrao != null)
                return this;
            
            UnidadeMedidaPadrao = _unidadeMedidaRepositoryRead
                .Find(new DirectSpecification<UnidadeMedida>(u => true))
                .FirstOrDefault(u => u.Sigla == "UN");
            return this;
        }

        /// <summary>
        /// Names are stripped of accents and upper-cased before keying, so callers must normalize
        /// their search text the same way for a match.
        /// </summary>
        public InformacaoPadrao CarregarMunicipios()
        {
            if (Municipios.Any())
                return this;
            
            Municipios = ValueObjectService<Municipio, MunicipioValueObjectRepository>.ObterTodos().Select(u =>
                    new Tuple<string, string, int>(u.Nome.RemoverAcentos().ToUpper(), u.Uf.Sigla, u.CodigoIbge))
                .ToLookup(u => u.Item1);
            
            return this;
        }

        /// <summary>
        /// Built from all UFs from the value-object service and keyed by abbreviation.
        /// </summary>
        public InformacaoPadrao CarregarUfs()
        {
            if (Ufs.Any())
                return this;
            
            Ufs = ValueObjectService<UF, UFValueObjectRepository>.ObterTodos().Select(u =>
                    new KeyValuePair<int, string>(u.CodigoIbge, u.Sigla))
                .ToLookup(u => u.Value);
            
            return this;
        }

        /// <summary>
        /// Stores the system type in a static field, so it applies to all users of the class until
        /// Dispose clears it.
        /// </summary>
        public InformacaoPadrao SetarTipoSistema(string tipoSistema)
        {
            TipoSistema = tipoSistema;
            return this;
        }

        /// <summary>
        /// Resets the listed statics to their initial empty or null state, so the matching Carregar
        /// methods load again on the next call. Fields not reset here keep their values, so their
        /// loaders still return early: Municipios, Ufs, CodigosCfops, CodigosAtividade, Usuarios,
        /// Pessoas, Bombas, Tanques, Parcelas, the company IBGE and regime values,
        /// EmpresaHistorico, the financial defaults, UsuarioReferencia, and the PIS/COFINS, federal
        /// and municipal tax defaults.
        /// </summary>
        public void Dispose()
        {
            TipoSistema = null;
            EmpresaSelecionada = null;
            Empresas = Enumerable.Empty<Pessoa>();
            NcmPadrao = null;
            NbsPadrao = null;
            UnidadeMedidaPadrao = null;
            CodigoAtividadePadrao = 0;
            TributacaoIpiPadrao = null;
            TributacaoEstadualPadrao = null;
            UsuarioPadrao = null;
            PessoaEmitente = null;
            PessoaConsumidor = null;
            // The empty lookups rebuilt here use the same key selectors as the field initializers,
            // so the types match what the loaders expect.
            NcmsNbs = Enumerable.Empty<NCMNBS>().ToLookup(n => n.Codigo);
            OperacoesFiscais = Enumerable.Empty<OperacaoFiscal>().ToLookup(n => n.Cfop.Codigo);
            EspeciesPagamento = Enumerable.Empty<EspeciePagamento>().ToLookup(e => e.Codigo);
            PlanosConta = Enumerable.Empty<PlanoConta>().ToLookup(e => e.Id.ToString());
            CentrosCusto = Enumerable.Empty<CentroCusto>().ToLookup(e => e.Id.ToString());
            Contas = Enumerable.Empty<Conta>().ToLookup(e => e.Id.ToString());
            Perfis = Enumerable.Empty<Perfil>().ToLookup(e => e.Id.ToString());
            FatoresConversao = Enumerable.Empty<FatorConversao>().ToLookup(e => e.Id.ToString());
            TabelasPreco = Enumerable.Empty<TabelaPreco>().ToLookup(e => e.Id.ToString());
            FormasPagamento = Enumerable.Empty<FormaPagamento>().ToLookup(e => e.Id.ToString());
            Objetos = Enumerable.Empty<Objeto>().ToLookup(e => e.Id.ToString());
            ProdutosServicosEmpresa = Enumerable.Empty<ProdutoServicoEmpresa>().ToLookup(e => e.Id.ToString());
            Bicos = Enumerable.Empty<Bico>().ToLookup(e => e.Id.ToString());
            Objetos = Enumerable.Empty<Objeto>().ToLookup(e => e.Id.ToString());
        }
    }
}
