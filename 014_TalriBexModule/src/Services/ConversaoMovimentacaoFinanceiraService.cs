/*
 * Converts financial records by type. Each step logs a projection message, asks one builder
 * service for the list, logs a conversion message, and then passes that same list back to the
 * service to be saved. Before each step, the source system type is read from
 * InformacaoPadrao.TipoSistema as a string and parsed into TipoSistema, and that value decides
 * whether the step runs. ProcessarConversaoMovimentacoesFinanceiras awaits the steps one after
 * another in a fixed order. Commissions run only through the separate ProcessarConversaoComissoes
 * entry point.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Util;
using System.Threading.Tasks;

namespace TalriBex.Module.Services
{
    /// <summary>
    /// Holds no state of its own beyond the injected services, so every run reads the system type
    /// again instead of remembering it.
    /// </summary>
    public class ConversaoMovimentacaoFinanceiraService : IConversaoMovimentacaoFinanceiraService
    {
        /// <summary>
        /// This one message service is used by every step, so its messages come out in the same
        /// order as the steps run.
        /// </summary>
        private readonly IConversaoMensagemService _conversaoMensagemService;
        private readonly IMontarPlanoContaService _montarPlanoDeContaService;
        private readonly IMontarCentroCustoService _montarCentroCustoService;
        private readonly IMontarFormaPagamentoService _montarFormaPagamentoService;
        private readonly IMontarContaService _montarContaService;
        private readonly IMontarPagamentoRecebimentoService _montarPagamentoRecebimentoService;
        private readonly IMontarComissaoService _montarComissaoService;
        private readonly IMontarMovimentoContaService _montarMovimentoContaService;

        public ConversaoMovimentacaoFinanceiraService(IConversaoMensagemService conversaoMensagemService, 
            IMontarPlanoContaService montarPlanoDeContaService, 
            IMontarCentroCustoService montarCentroCustoService,
            IMontarFormaPagamentoService montarFormaPagamentoService,
            IMontarContaService montarContaService,
            IMontarPagamentoRecebimentoService montarPagamentoRecebimentoService,
            IMontarComissaoService montarComissaoService,
            IMontarMovimentoContaService montarMovimentoContaService)
        {
            _montarMovimentoContaService = montarMovimentoContaService;
            _conversaoMensagemService = conversaoMensagemService;
            _montarPlanoDeContaService = montarPlanoDeContaService;
            _montarCentroCustoService = montarCentroCustoService;
            _montarFormaPagamentoService = montarFormaPagamentoService;
            _montarContaService = montarContaService;
            _montarPagamentoRecebimentoService = montarPagamentoRecebimentoService;
            _montarComissaoService = montarComissaoService;
        }

        /// <summary>
        /// Each step is awaited before the next one starts, so an exception in any step ends the
        /// run and no later step is reached. The order is chart of accounts, cost centers, payment
        /// methods, accounts, payables and receivables, then account movements.
        /// </summary>
        public async Task ProcessarConversaoMovimentacoesFinanceiras()
        {
            await ProcessarConversaoPlanoConta();
            await ProcessarConversaoCentroCusto();
            await ProcessarConversaoFormaPagamento();
            await ProcessarConversaoConta();
            await ProcessarConversaoPagamentoRecebimento();
            await ProcessarConversaoMovimentoConta();
        }

        /// <summary>
        /// The value is parsed again on every call and never cached, so a condition that calls this
        /// three or four times parses the string three or four times.
        /// </summary>
        private TipoSistema ObterTipoSistema()
        {
            return InformacaoPadrao.TipoSistema.StringToEnum<TipoSistema>();
        }

        /// <summary>
        /// This is not called from ProcessarConversaoMovimentacoesFinanceiras, so commissions are
        /// converted only when a caller invokes this method directly.
        /// </summary>
        public async Task ProcessarConversaoComissoes()
        {
            // Only NordetraAndRalnora reaches the commission steps; the G5Client and G5Server checks
            // can never be true once the first test passes, so they change nothing.
            if (ObterTipoSistema() != TipoSistema.NordetraAndRalnora || ObterTipoSistema() == TipoSistema.G5Client || ObterTipoSistema() == TipoSistema.G5Server)
                return;

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoComissoes());

            // The whole list is built and awaited before the conversion message is logged, so that
            // message is the point where building ends and saving begins.
            var comissaos = await _montarComissaoService.MontarListaComissoes();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoComissoes());

            await _montarComissaoService.SalvarListaComissoes(comissaos);
        }

        private async Task ProcessarConversaoPlanoConta()
        {
            // Smallsoft, G5Client and G5Server skip the chart of accounts. Every other system type
            // logs, builds and saves it.
            if (ObterTipoSistema() == TipoSistema.Smallsoft || ObterTipoSistema() == TipoSistema.G5Client || ObterTipoSistema() == TipoSistema.G5Server)
                return;

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoPlanoConta());

            var planoContas = await _montarPlanoDeContaService.MontarListaPlanoContas();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoPlanoConta());

            // The list returned by the builder goes to the save method unchanged, with no
            // filtering or empty check here, so an empty list is still passed on to be saved.
            await _montarPlanoDeContaService.SalvarListaPlanoContas(planoContas);
        }

        private async Task ProcessarConversaoCentroCusto()
        {
            // Cost centers are skipped for the same systems as the chart of accounts, and for Norronor
            // as well.
            if (ObterTipoSistema() == TipoSistema.Smallsoft || ObterTipoSistema() == TipoSistema.Norronor || ObterTipoSistema() == TipoSistema.G5Client || ObterTipoSistema() == TipoSistema.G5Server)
                return;

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoCentroCusto());

            var centroCustos = await _montarCentroCustoService.MontarListaCentroCustos();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoCentroCusto());

            await _montarCentroCustoService.SalvarListaCentroCustos(centroCustos);
        }

        private async Task ProcessarConversaoFormaPagamento()
        {
            // Payment methods use the same skip list as cost centers: Smallsoft, Norronor, G5Client
            // and G5Server.
            if (ObterTipoSistema() == TipoSistema.Smallsoft || ObterTipoSistema() == TipoSistema.Norronor || ObterTipoSistema() == TipoSistema.G5Client || ObterTipoSistema() == TipoSistema.G5Server)
                return;

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoFormaPagamento());

            var formaPagamentos = await _montarFormaPagamentoService.MontarListaFormasPagamento();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoFormaPagamento());

            await _montarFormaPagamentoService.SalvarListaFormasPagamento(formaPagamentos);
        }

        /// <summary>
        /// Only Smallsoft skips accounts. Norronor, G5Client and G5Server convert accounts even
        /// though they skip the chart of accounts or cost centers and payment methods.
        /// </summary>
        private async Task ProcessarConversaoConta()
        {
            if (ObterTipoSistema() == TipoSistema.Smallsoft)
                return;

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoConta());
            
            var contas = await _montarContaService.MontarListaContas();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoConta());

            await _montarContaService.SalvarListaContas(contas);
        }

        /// <summary>
        /// This step has no system check at its start, so payables and receivables are converted
        /// for every source system type, including Smallsoft.
        /// </summary>
        private async Task ProcessarConversaoPagamentoRecebimento()
        {
            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoPagamentoRecebimento());

            var pagamentosRecebimentos = await _montarPagamentoRecebimentoService.MontarListaPagamentosRecebimentos();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoPagamentoRecebimento());

            await _montarPagamentoRecebimentoService.SalvarListaPagamentosRecebimentos(pagamentosRecebimentos);

            // Payables and receivables are saved for every source system, while bank slips are
            // built and saved only for NordetraAndRalnora, and only after the payables and receivables
            // are saved.
            if (ObterTipoSistema() != TipoSistema.NordetraAndRalnora)
                return;

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoBoleto());

            // Bank slips are built by the same service that saved the payables and receivables
            // just before.
            var boletos = await _montarPagamentoRecebimentoService.MontarListaBoletos();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoBoleto());

            await _montarPagamentoRecebimentoService.SalvarListaBoletos(boletos);
        }

        private async Task ProcessarConversaoMovimentoConta()
        {
            // Movements are skipped for Sic, Norronor and G5Server, but G5Client still converts them.
            if (ObterTipoSistema() == TipoSistema.Sic || ObterTipoSistema() == TipoSistema.Norronor || ObterTipoSistema() == TipoSistema.G5Server)
                return;
            
            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ProjecaoMovimentoConta());

            // The account movements list is built and awaited in full before the conversion
            // message is logged.
            var movimentacoes = await _montarMovimentoContaService.MontarListaMovimentosContas();

            _conversaoMensagemService.RegistrarMensagem(
                MensagemPersonalizada.ConversaoMovimentoConta());

            // This is the last step of ProcessarConversaoMovimentacoesFinanceiras, so it runs only
            // if every earlier step finished without an exception.
            await _montarMovimentoContaService.SalvarListaMovimentosContas(movimentacoes);
        }
    }
}
