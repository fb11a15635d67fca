/*
 * Brings stored data up to date by running version-keyed upgrade steps that have not yet been
 * applied. The constructor resolves the repositories and application services from an instance
 * locator and keeps them in fields. IniciarVerificacaoVersaoProcessos then reads the stored
 * version sequence, hands every dependency to the static ControleVersaoProcessos, and runs the
 * Acao of each registered entry whose CodigoVersao is above the stored value. Once the loop
 * completes, it writes back the CodigoVersao of the last registered entry, so a later call skips
 * every entry whose code does not exceed that value. ControleVersaoProcessos is static, so the
 * dependencies it receives are shared state, not tied to one service instance.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposTratamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using Servidor.Infra.Interfaces;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// Holds the dependencies needed by the upgrade steps and drives the check-and-run cycle. The
    /// class keeps no version state of its own: the current sequence is read from and written back
    /// through the version repository on every call.
    /// </summary>
    public class VersaoProcessosService : IVersaoProcessosService
    {
        /// <summary>
        /// Used twice per run: once to read the stored sequence before filtering, and once to
        /// record the new sequence after every pending step has completed.
        /// </summary>
        private readonly IVersaoProcessosRepositoryWrite _versaoProcessosRepositoryWrite;
        /// <summary>
        /// The read and write repositories from here down are not used directly by this class. They
        /// are only forwarded, in declaration order, to ControleVersaoProcessos.SetarRepositorios.
        /// </summary>
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IMovimentoContaRepositoryWrite _movimentoContaRepositoryWrite;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoServidorRepositoryWrite;
        private readonly IReceitaRepositoryWrite _receitaRepositoryWrite;
        private readonly IRepositoryRead<Receita> _receitaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Perfil> _perfilRepositoryRead;
        private readonly IPerfilRepositoryWrite _perfilRepositoryWrite;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryBaseWrite<RelacaoPisCofinsEntrada> _relacaoPisCofinsEntradaRepositoryWrite;
        private readonly IRepositoryRead<RelacaoPisCofinsEntrada> _relacaoPisCofinsEntradaRepositoryRead;
        private readonly IRepositoryRead<Marca> _marcaRepositoryRead;
        private readonly IRepositoryWrite<Marca> _marcaRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        /// <summary>
        /// This is the one dependency taken from the constructor parameters instead of from the
        /// instance locator.
        /// </summary>
        private readonly IManutencaoColecoesService _manutencaoColecoesService;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly INCMNBSService _ncmnbsService;
        private readonly IRepositoryRead<TributacaoFederal> _tributacaoFederalRepositoryRead;
        private readonly IRepositoryBaseWrite<TipoTratamento> _tipoTratamentoRepositoryWrite;
        private readonly IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IRepositoryWrite<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryWrite;
        private readonly IMenuRapidoRepositoryRead _menuRapidoRepositoryRead;
        private readonly IRepositoryWrite<MenuRapido> _menuRapidoRepositoryWrite;
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private readonly IRepositoryWrite<GestaoContrato> _gestaoContratoRepositoryWrite;
        private readonly IRepositoryRead<CalculoPrecoCusto> _calculoPrecoCustoRepositoryRead;
        private readonly IRepositoryWrite<CalculoPrecoCusto> _calculoPrecoCustoRepositoryWrite;
        private readonly IRepositoryRead<CreditoMesaConta> _creditoMesaContaRepositoryRead;
        private readonly IRepositoryBaseWrite<CreditoMesaConta> _creditoMesaContaRepositoryWrite;
        private readonly IRepositoryBaseWrite<MesaContaCredito> _mesaContaCreditoRepositoryWrite;
        private readonly IRepositoryRead<TributacaoIMendesSaneamentoGradeBase> _tributacaoIMendesSaneamentoGradeRepositoryRead;
        private readonly IRepositoryBaseWrite<TributacaoIMendesSaneamentoGradeBase> _tributacaoIMendesSaneamentoGradeRepositoryWrite;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
        private readonly IRepositoryWrite<Segmentacao> _segmentacaoRepositoryWrite;
        private readonly IRepositoryRead<Posologia> _posologiaRepositoryRead;
        private readonly IRepositoryWrite<Posologia> _posologiaRepositoryWrite;
        private readonly IRepositoryRead<Animal> _animalRepositoryRead;
        private readonly IRepositoryWrite<Animal> _animalRepositoryWrite;
        private readonly INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;
        private readonly INaturezaOperacaoRepositoryWrite _naturezaOperacaoRepositoryWrite;
        private readonly IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;
        private readonly IAgendamentoRepositoryWrite _agendamentoRepositoryWrite;
        /// <summary>
        /// The two application services are forwarded to the registry along with the repositories.
        /// No method in this class calls them.
        /// </summary>
        private readonly IIMendesAppService _iMendesAppService;
        private readonly IDePagarAppService _dePagarAppService;

        /// <summary>
        /// Every field except _manutencaoColecoesService comes from
        /// instanciaService.RetornarInstancia&lt;T&gt;(), so building this service needs the
        /// locator to resolve each requested type. The objects are only stored here; nothing
        /// touches data until IniciarVerificacaoVersaoProcessos runs.
        /// </summary>
        public VersaoProcessosService(IInstanciaService instanciaService,
            IManutencaoColecoesService manutencaoColecoesService)
        {
            // This repository provides both the read of the current sequence and the write of the
            // new one, so a single dependency covers both ends of a run.
            _versaoProcessosRepositoryWrite = instanciaService.RetornarInstancia<IVersaoProcessosRepositoryWrite>();
            _operacaoFiscalRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<OperacaoFiscal>>();
            _operacaoFiscalRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<OperacaoFiscal>>();
            _pessoaRepositoryWrite = instanciaService.RetornarInstancia<IPessoaRepositoryWrite>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<Configuracao>>();
            _movimentoContaRepositoryRead = instanciaService.RetornarInstancia<IMovimentoContaRepositoryRead>();
            _movimentoContaRepositoryWrite = instanciaService.RetornarInstancia<IMovimentoContaRepositoryWrite>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _configuracaoServidorRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ConfiguracaoServidor>>();
            _receitaRepositoryWrite = instanciaService.RetornarInstancia<IReceitaRepositoryWrite>();
            _receitaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Receita>>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
            _perfilRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Perfil>>();
            _perfilRepositoryWrite = instanciaService.RetornarInstancia<IPerfilRepositoryWrite>();
            _tributacaoEstadualRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TributacaoEstadual>>();
            _tributacaoEstadualRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<TributacaoEstadual>>();
            _relacaoPisCofinsEntradaRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<RelacaoPisCofinsEntrada>>();
            _relacaoPisCofinsEntradaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<RelacaoPisCofinsEntrada>>();
            _marcaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Marca>>();
            _marcaRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<Marca>>();
            _produtoServicoEmpresaRepositoryRead = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryRead>();
            _produtoServicoEmpresaRepositoryWrite = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryWrite>();
            // The injected collection-maintenance service is stored as received, without going
            // through the locator.
            _manutencaoColecoesService = manutencaoColecoesService;
            _unidadeMedidaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<UnidadeMedida>>();
            _ncmnbsService = instanciaService.RetornarInstancia<INCMNBSService>();
            _tributacaoFederalRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TributacaoFederal>>();
            _produtoServicoEmpresaRepositoryWrite = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryWrite>();
            _tipoTratamentoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<TipoTratamento>>();
            _conhecimentoTransporteEletronicoRepositoryRead = instanciaService.RetornarInstancia<IConhecimentoTransporteEletronicoRepositoryRead>();
            _conhecimentoTransporteEletronicoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<ConhecimentoTransporteEletronico>>();
            _menuRapidoRepositoryRead = instanciaService.RetornarInstancia<IMenuRapidoRepositoryRead>();
            _menuRapidoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<MenuRapido>>();
            _gestaoContratoRepositoryRead = instanciaService.RetornarInstancia<IGestaoContratoRepositoryRead>();
            _gestaoContratoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<GestaoContrato>>();
            _calculoPrecoCustoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<CalculoPrecoCusto>>();
            _calculoPrecoCustoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<CalculoPrecoCusto>>();
            _creditoMesaContaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<CreditoMesaConta>>();
            _creditoMesaContaRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<CreditoMesaConta>>();
            _mesaContaCreditoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<MesaContaCredito>>();
            _tributacaoIMendesSaneamentoGradeRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TributacaoIMendesSaneamentoGradeBase>>();
            _tributacaoIMendesSaneamentoGradeRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<TributacaoIMendesSaneamentoGradeBase>>();
            _produtoServicoRepositoryRead = instanciaService.RetornarInstancia<IProdutoServicoRepositoryRead>();
            _produtoServicoRepositoryWrite = instanciaService.RetornarInstancia<IProdutoServicoRepositoryWrite>();
            _segmentacaoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<Segmentacao>>();
            _posologiaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Posologia>>();
            _posologiaRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<Posologia>>();
            _animalRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Animal>>();
            _animalRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<Animal>>();
            _naturezaOperacaoRepositoryRead = instanciaService.RetornarInstancia<INaturezaOperacaoRepositoryRead>();
            _naturezaOperacaoRepositoryWrite = instanciaService.RetornarInstancia<INaturezaOperacaoRepositoryWrite>();
            _parcelaRecebimentoRepositoryWrite = instanciaService.RetornarInstancia<IParcelaRecebimentoRepositoryWrite>();
            _agendamentoRepositoryWrite = instanciaService.RetornarInstancia<IAgendamentoRepositoryWrite>();
            // The app services are resolved after the repositories, like every other dependency.
            // Their order here has no effect, because each assignment is independent.
            _iMendesAppService = instanciaService.RetornarInstancia<IIMendesAppService>();
            _dePagarAppService = instanciaService.RetornarInstancia<IDePagarAppService>();
        }

        #region Iniciar Verificação Versão Processos

        /// <summary>
        /// Runs every upgrade step newer than the stored sequence, then advances the stored
        /// sequence. Calling it again with no new entries registered does nothing beyond the read
        /// and the registry setup, because the filter comes back empty and the method returns
        /// before writing.
        /// </summary>
        public void IniciarVerificacaoVersaoProcessos()
        {
            // Entries with a code at or below this value count as already applied. For example, a
            // stored value of 3 with registered codes 1 to 5 leaves entries 4 and 5 to run.
            var versaoAtual = _versaoProcessosRepositoryWrite.ObterSequenciaVersaoProcessos();

            // The registry gets its dependencies before the filter below and before any Acao runs,
            // so whatever it keeps from this call is in place when the entries execute. Because
            // ControleVersaoProcessos is static, this call sets state shared by every user of the
            // registry, not just this instance.
            ControleVersaoProcessos.SetarRepositorios(
                _operacaoFiscalRepositoryRead,
                _operacaoFiscalRepositoryWrite,
                _pessoaRepositoryWrite,
                _pessoaRepositoryRead,
                _configuracaoRepositoryRead,
                _configuracaoRepositoryWrite,
                _movimentoContaRepositoryRead,
                _movimentoContaRepositoryWrite,
                _configuracaoServidorRepositoryRead,
                _configuracaoServidorRepositoryWrite,
                _receitaRepositoryWrite,
                _receitaRepositoryRead,
                _movimentacaoRepositoryRead,
                _perfilRepositoryRead,
                _perfilRepositoryWrite,
                _tributacaoEstadualRepositoryRead,
                _tributacaoEstadualRepositoryWrite,
                _relacaoPisCofinsEntradaRepositoryWrite,
                _relacaoPisCofinsEntradaRepositoryRead,
                _marcaRepositoryRead,
                _marcaRepositoryWrite,
                _produtoServicoEmpresaRepositoryRead,
                _produtoServicoEmpresaRepositoryWrite,
                _manutencaoColecoesService,
                _unidadeMedidaRepositoryRead,
                _ncmnbsService,
                _tributacaoFederalRepositoryRead,
                _tipoTratamentoRepositoryWrite,
                _conhecimentoTransporteEletronicoRepositoryRead,
                _conhecimentoTransporteEletronicoRepositoryWrite,
                _menuRapidoRepositoryRead,
                _menuRapidoRepositoryWrite,
                _gestaoContratoRepositoryRead,
                _gestaoContratoRepositoryWrite,
                _calculoPrecoCustoRepositoryRead,
                _calculoPrecoCustoRepositoryWrite,
                _creditoMesaContaRepositoryRead,
                _creditoMesaContaRepositoryWrite,
                _mesaContaCreditoRepositoryWrite,
                _tributacaoIMendesSaneamentoGradeRepositoryRead,
                _tributacaoIMendesSaneamentoGradeRepositoryWrite,
                _produtoServicoRepositoryRead,
                _produtoServicoRepositoryWrite,
                _segmentacaoRepositoryWrite,
                _posologiaRepositoryRead,
                _posologiaRepositoryWrite,
                _animalRepositoryRead,
                _animalRepositoryWrite,
                _naturezaOperacaoRepositoryRead,
                _naturezaOperacaoRepositoryWrite,
                _parcelaRecebimentoRepositoryWrite,
                _agendamentoRepositoryWrite,
                _iMendesAppService,
                _dePagarAppService);

            // Where is deferred, so this filter over Itens is evaluated once by Any and again by
            // the foreach. Both see the same entries as long as Itens does not change between
            // them.
            var versions = ControleVersaoProcessos.Itens.Where(x => x.CodigoVersao > versaoAtual);

            // When no entry is above the stored code, the method returns without writing, leaving
            // the stored sequence untouched. For example, a stored value of 5 with codes 1 to 5
            // gives an empty filter and no update.
            if (!versions.Any())
                return;

            // Entries run in the order Itens yields them; nothing here sorts them by CodigoVersao.
            // If one Acao throws, the loop stops and the update below is never reached. The next
            // call then runs again every entry above the old stored code, including the ones that
            // had already completed.
            foreach (var item in versions)
            {
                // Each entry performs its own upgrade through Acao. This method passes it no
                // arguments and checks no result, so any success or failure signal has to come
                // from an exception.
                item.Acao();
            }

            // The value written is the CodigoVersao of the last element of Itens as a whole, not
            // of the filtered sequence. With codes 1 to 5 in ascending order and a stored value of
            // 3, entries 4 and 5 run and 5 is written. This equals the highest code that ran only
            // when Itens keeps its entries in ascending order.
            _versaoProcessosRepositoryWrite.AtualizarSequenciaVersaoProcessos(ControleVersaoProcessos.Itens.Last().CodigoVersao);
        }

        #endregion
    }
}
