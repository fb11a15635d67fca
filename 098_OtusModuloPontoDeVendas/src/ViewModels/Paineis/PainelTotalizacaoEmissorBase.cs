/*
 * Runs the payment step of a point-of-sale document. It builds the list of payment types allowed
 * by the business type, the TEF setting and the offline state, and binds keys that select a type
 * and add a payment. Finalizing totals the document, opens the drawer, sends each positive payment
 * to the emitter and closes the document. The emitter's completion event, subscribed in Load,
 * queues reports, kitchen orders and pharmacy confirmations, and then ImprimirDocumentosPendentes
 * prints everything on a BackgroundWorker. The worker's completion handler either retries or calls
 * TerminarFinalizacaoDocumentoFiscal, which hands the collected Parcelas to the pre-document and
 * clears them. Answers from TEF, digital wallets and POS terminals come back through
 * AdicionarCartaoResposta and AdicionarPagamentoTransacao, which fill the matching payment item
 * and recompute the totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Titulos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Funcionarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Data.Core.Specifications.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specifications.Main;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Domain.Core.Interfaces;
using MongoDB.Bson;
using Otus.Modulo.PontoDeVendas.Extensions;
using Otus.Modulo.PontoDeVendas.Interfaces.ComandasEletronicas;
using System.Collections;
using DevExpress.Xpf.Core;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Adds emitter-specific finalization, printing and TEF handling to the totalization panel;
    /// PdvEstadoOffline limits which payment types and commands are offered.
    /// </summary>
    public class PainelTotalizacaoEmissorBase : PainelTotalizacaoBase
    {
        /// <summary>
        /// Used by the card payment items, printed by the worker, cancelled in ExecutarCancelamento
        /// and after a failed BIN check, and queried by TransacaoTefEmAndamento to block back
        /// navigation.
        /// </summary>
        protected readonly ITefService TefService;
        /// <summary>
        /// Installments collected while paying. LimparParcelas&lt;T&gt; and LimparParcelasPrazo
        /// replace the list with a new instance, so a reference taken earlier keeps the old
        /// contents. LimparParcelas() clears the current list in place.
        /// </summary>
        public IList<IParcela> Parcelas { get; protected set; } = new List<IParcela>();
        protected readonly IMobileService MobileService;
        protected readonly IEventPublisher EventPublisher;
        private readonly IFarmaciaService _farmaciaService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly ISessaoService _sessaoService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// A single worker, reused for every document and for the retry in the completion handler.
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if it is called while
        /// the worker is still busy.
        /// </summary>
        private readonly BackgroundWorker _bwImprimirDocumentosPendentes;
        /// <summary>
        /// Holds the emitter subscriptions made in Load. Both Load and UnLoad dispose it, so at
        /// most one set of handlers is active.
        /// </summary>
        private System.Reactive.Disposables.CompositeDisposable _events;
        /// <summary>
        /// The two cash-total repositories are passed together to a new ValorSangriaService each
        /// time a document completes with net cash.
        /// </summary>
        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;

        /// <summary>
        /// Written from the NFC-e offline event. Read by the convênio and ticket command guards, by
        /// AdicionarEspeciesPagamento (online-only payment types) and by
        /// GerarImpressosPedidoRestaurante (remote ticket lookup).
        /// </summary>
        public bool PdvEstadoOffline = false;

        /// <summary>
        /// Builds an instance with no services and no commands bound; the members that use services
        /// need the other constructor.
        /// </summary>
        public PainelTotalizacaoEmissorBase()
        {
        }

        public PainelTotalizacaoEmissorBase(ITefService tefService, IEmissorService emissorService,
            ISessaoService sessaoService,
            IEventPublisher eventPublisher, Seletor<IPainel> seletorDireito, IImpressoraNaoFiscalService impressoraNaoFiscalService,
            Seletor<IPainel> seletorEsquerdo, IFarmaciaService farmaciaService, IConfiguracaoClientService configuracaoClientService,
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IMobileService mobileService)
            : base(emissorService, sessaoService, seletorDireito, seletorEsquerdo)
        {
            // The cast gives null for emitters that are not NFC-e, and for those the offline flag
            // stays false.
            var nfceService = emissorService.To<NfceService>();
            if (nfceService != null)
            {
                // This subscription is not added to _events, so Load and UnLoad do not dispose it;
                // it stays attached to the emitter service.
                nfceService.WhenPdvOfflineEventEvent.Subscribe(x =>
                {
                    PdvEstadoOffline = x;
                });
            }

            _sessaoService = sessaoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _farmaciaService = farmaciaService;
            _configuracaoClientService = configuracaoClientService;
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;

            TefService = tefService;
            EventPublisher = eventPublisher;
            MobileService = mobileService;

            // Each payment-letter command follows the same pattern: select the list row of one
            // payment type, then call AdicionarItem with that command's code, guarded by
            // PodePagar.
            CCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.CHEQUE);
                AdicionarItem(4);
            },PodePagar);
            YCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.VALE_PRESENTE);
                AdicionarItem(23);
            },PodePagar);
            PCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.PRAZO);
                AdicionarItem(3);
            },PodePagar);
            BCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.PAGAMENTO_POSTERIOR);
                AdicionarItem(29);
            },PodePagar);
            // TCommand is created only when a TEF type is configured. Otherwise the property stays
            // null, matching AdicionarEspeciesPagamento, which adds the card type only under the
            // same condition.
            if ((_configuracaoClientService.ObterConfiguracao()?.Tef?.Tipo ?? TipoTef.NAO_DEFINIDO) != TipoTef.NAO_DEFINIDO)
            {
                TCommand = new DelegateCommand(() =>
                {
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.CARTAO);
                    AdicionarItem(2);
                },PodePagarCartao);
            }
            QCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.CARTEIRA_DIGITAL);
                AdicionarItem(24);
            },PodePagar);
            ICommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.CARTEIRA_DIGITAL_SHIPAY);
                // The selection is checked again after positioning. If it is not the requested
                // type, that type is missing from the list, so the user sees a dialog and the
                // panel is re-enabled without adding an item.
                if (Lista.ItemSelecionado.EspeciePagamentoPosicionar != (int)TipoEspecie.CARTEIRA_DIGITAL_SHIPAY)
                {
                    DialogoFactory.MostrarDialogoConfirma("Espécie não disponível", false, HorizontalAlignment.Center);
                    HabilitarPainel();
                    return;
                }

                AdicionarItem(25);
            },PodePagar);
            RCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.CARTEIRA_DIGITAL_TEF);
                if (Lista.ItemSelecionado.EspeciePagamentoPosicionar != (int)TipoEspecie.CARTEIRA_DIGITAL_TEF)
                {
                    DialogoFactory.MostrarDialogoConfirma("Espécie não disponível", false, HorizontalAlignment.Center);
                    HabilitarPainel();
                    return;
                }

                AdicionarItem(26);
            },PodePagar);
            OCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.OUTROS);
                AdicionarItem(7);
            },PodePagar);
            VCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.VALE_TROCA);
                AdicionarItem(5);
            },PodePagar);
            // The same permission-or-module test guards the VALE_TROCA_FUNCIONARIO type in
            // AdicionarEspeciesPagamento, so the X key exists only when that type can be in the
            // list.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria))
                || DadosSistema.ContemModuloAdicional(106))
            {
                XCommand = new DelegateCommand(() =>
                {
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.VALE_TROCA_FUNCIONARIO);
                    AdicionarItem(22);
                },PodePagar);
            }

            MCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoEspecie.TERMINAL_POS);
                AdicionarItem(27);
            },PodePagar);

            // Shortcut commands that open side panels through Seletor or the cash drawer. Each has
            // a guard that derived classes can override, except the drawer guard, which is
            // private.
            CtrlOCommand = new DelegateCommand(() => Seletor.Selecionar<PainelObservacao>(), PodeAbrirPainelObservacao);
            CtrlF3Command = new DelegateCommand(AbrirBuscaConsumidor, PodeAbrirBuscaConsumidor);
            F3Command = new DelegateCommand(AbrirIndicaConsumidor, PodeAbrirIndicaConsumidor);
            InsertCommand = new DelegateCommand(AbrirBuscaConvenio, PodeAbrirBuscaConvenio);
            CtrlTCommand = new DelegateCommand(AbrirBuscaTicket, PodeAbrirBuscaTicket);
            EndCommand = new DelegateCommand(AbrirGaveta, PodeAbrirGaveta);

            // Worker handlers are attached once here and removed in Dispose.
            _bwImprimirDocumentosPendentes = new BackgroundWorker();
            _bwImprimirDocumentosPendentes.DoWork += BwOnDoWork;
            _bwImprimirDocumentosPendentes.RunWorkerCompleted += BwImprimirDocumentosPendentesOnRunWorkerCompleted;

            // Called last so the panel starts enabled after all commands exist.
            HabilitarPainel();
        }

        /// <summary>
        /// Must run before a document is finalized, because the completion and transmission-error
        /// handlers are attached here.
        /// </summary>
        public override void Load()
        {
            // Disposing the previous set first keeps repeated Load calls from adding duplicate
            // handlers.
            _events?.Dispose();
            _events = new System.Reactive.Disposables.CompositeDisposable(
                EmissorService.WhenEmissorTerminouDocumentoFiscalEvent.Subscribe(numeroDocumento =>
                {
                    // The pre-document is read from the document panel when the event fires, so it
                    // reflects the document that was just emitted.
                    var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;

                    // ECF emitters use the pre-document's own CCF counter, and any other emitter
                    // uses the number it reported. For example, an NFC-e reporting 1234 uses 1234
                    // here, while an ECF uses preDocumentoFiscal.Ccf.
                    var ccf = EmissorService.Is<IEcfService>() ? preDocumentoFiscal.Ccf : numeroDocumento;

                    // The AdicionarRelatorio* calls only queue text. The worker prints the queue
                    // with ImprimirRelatoriosGerenciaisFinalizacao and then clears it with
                    // LimparRelatoriosGerenciais.
                    EmissorService.AdicionarRelatorioGerencialContraVale(RelatoriosEmissor.RetornarRelatorioGerencialContraVale(numeroDocumento, ContraVale, EmissorService.Is<IEcfService>()));

                    EmissorService.AdicionarRelatorioGerencialContraValePresente(RelatoriosEmissor.RetornarRelatorioGerencialContraValePresente(ContraValePresente, EmissorService.Is<IEcfService>()));

                    // Only ParcelaPrazo installments appear in the installment report; other
                    // IParcela kinds are ignored here.
                    EmissorService.AdicionarRelatorioGerencialParcelamento(RelatoriosEmissor.RetornarRelatorioGerencialParcelamento(ccf, preDocumentoFiscal.DataInicioEmissao, EmissorService.RetornarContadorOrdemOperacao(), Consumidor, Parcelas.OfType<ParcelaPrazo>()));

                    // Consumer fields use null propagation, so a document without a consumer
                    // passes null name, document and address.
                    var dadosConsumidorRelatorioCarne = DadosConsumidorRelatorioCarne.Criar().ComNome(Consumidor?.Pessoa?.Nome)
                                   .ComCpfCnpjFormatado(Consumidor?.Pessoa?.CpfCnpjFormatado).ComEnderecoToText(Consumidor?.Pessoa?.Carteira?.EnderecoPrincipal?.ToText);
                    // One carnê line per ParcelaPrazo, carrying its order, due date, value and
                    // reference.
                    var dadosParcelasRelatorioCarne = Parcelas.OfType<ParcelaPrazo>().Select(x => 
                        DadosParcelaRelatorioCarne.Criar().ComOrdem(x.Ordem).ComVencimento(x.Vencimento).ComValor(x.Valor).ComReferencia(x.Referencia)).ToListEmptyWhenNull();
                    EmissorService.AdicionarDadosRelatorioCarne(RelatoriosEmissor.RetornarDadosRelatorioCarne(numeroDocumento, preDocumentoFiscal.DataInicioEmissao, dadosConsumidorRelatorioCarne, dadosParcelasRelatorioCarne));

                    // Serial-number report built from the active product items of the document
                    // panel.
                    EmissorService.AdicionarRelatorioGerencialSeriaisVendidos(
                        RelatoriosEmissor.RetornarRelatorioGerencialSeriaisVendidos(numeroDocumento, Seletor.Get<PainelDocumentoFiscal>().Lista.Itens.OfType<ItemDocumentoFiscalProduto>().Where(x => x.Ativo),
                            EmissorService.Is<IEcfService>()));

                    // Fills ImpressosPedido for non-label printers; the worker prints that
                    // dictionary and clears it in ImprimirPedidosRestaurante.
                    GerarImpressosPedidoRestaurante(preDocumentoFiscal, numeroDocumento.ToString());

                    GerarPedidoPainelPedidoRestaurante(numeroDocumento, preDocumentoFiscal.Itens);

                    // Pharmacy sales branch four ways: with an IdFarmaciaPopular the authorization
                    // is confirmed, with the PortalDrogaria PBM the stored receipt is used, with
                    // any other PBM the sale is confirmed remotely, and otherwise printing starts
                    // at once. In the first three branches ProcessarConfirmacaoVenda starts
                    // printing, and only when confirmation succeeds.
                    if (DadosSistema.IsFarmacia && !string.IsNullOrWhiteSpace(preDocumentoFiscal.IdFarmaciaPopular))
                    {
                        Seletor.Get<PainelDocumentoFiscal>().ConfirmarAutorizacaoFarmaciaPopular(numeroDocumento)
                            .ContinueWith(task => ProcessarConfirmacaoVenda(task, preDocumentoFiscal.RetornoConsultaPbm?.TipoPbm == TipoPbm.PortalDrogaria,
                                EmissorService.AdicionarRelatorioGerencialFarmaciaPopular, numeroDocumento));
                    }
                    else if (DadosSistema.IsFarmacia && preDocumentoFiscal.RetornoConsultaPbm.IsNotNull() && preDocumentoFiscal.RetornoConsultaPbm?.TipoPbm == TipoPbm.PortalDrogaria)
                    {
                        // The receipt already on the pre-document is wrapped in a task so the same
                        // confirmation handler can be reused. task.Result inside the handler waits
                        // for the task to finish.
                        var tarefaComprovante = Task.Factory.StartNew<IEnumerable<string>>(() =>
                        {
                            return preDocumentoFiscal.ComprovantePortalDrogaria;
                        });
                        ProcessarConfirmacaoVenda(tarefaComprovante, preDocumentoFiscal.RetornoConsultaPbm?.TipoPbm == TipoPbm.PortalDrogaria,
                                EmissorService.AdicionarRelatorioGerencialFarmaciaPbm, numeroDocumento);

                    }
                    else if (DadosSistema.IsFarmacia && preDocumentoFiscal.RetornoConsultaPbm.IsNotNull())
                    {
                        // ConfirmarVenda runs on the thread pool, and its result lines feed the
                        // PBM report through ProcessarConfirmacaoVenda.
                        Task.Run(() =>
                        {
                            return _farmaciaService.ConfirmarVenda(preDocumentoFiscal, ccf, preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao, preDocumentoFiscal.RetornoConsultaPbm.Operadora,
                                preDocumentoFiscal.RetornoConsultaPbm.CnpjEstabelecimento, preDocumentoFiscal.RetornoConsultaPbm.DadosComplementares);
                        }).ContinueWith(task => ProcessarConfirmacaoVenda(task, preDocumentoFiscal.RetornoConsultaPbm?.TipoPbm == TipoPbm.PortalDrogaria,
                            EmissorService.AdicionarRelatorioGerencialFarmaciaPbm, numeroDocumento));
                    }
                    else
                    {
                        // Starts printing on the UI dispatcher, where the loader is shown and the
                        // worker is started.
                        Application.Current.Dispatcher.Invoke(ImprimirDocumentosPendentes);
                    }

                    // Runs in every branch, right after printing or confirmation has been
                    // scheduled, not after it finishes.
                    AdicionarValorSangria();
                }),
                EmissorService.WhenErroAoTransmitirDocumentoFiscalEvent.Subscribe(ProcedimentoEmCasoDeErroAoTransmitirDocumentoFiscal)
            );

            // The base Load runs after the subscriptions are in place.
            base.Load();
        }

        /// <summary>
        /// Adds the net cash of the sale to the stored cash total through ValorSangriaService.
        /// </summary>
        private void AdicionarValorSangria()
        {
            // Cash received minus change. For example, cash items of 50 and 20 with change 5.50
            // give 64.50. A sale paid only by card gives 0 - Troco, which is zero or less.
            var qtd = Lista.Itens.Where(x => x.Is<IDinheiro>()).Sum(x => x.Valor) - Troco;

            // Nothing is recorded when no net cash was taken.
            if (qtd <= 0)
            {
                return;
            }

            new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(qtd, true);
        }

        /// <summary>
        /// Virtual so derived panels can react differently to a transmission failure. The event
        /// text is shown on its own line under the question.
        /// </summary>
        protected virtual void ProcedimentoEmCasoDeErroAoTransmitirDocumentoFiscal(string @event)
        {
            var result = DialogoFactory.MostrarDialogoSimNao("Erro ao transmitir documento, deseja tentar novamente?" + Environment.NewLine + @event, alinhamentoVertical: HorizontalAlignment.Center);
            if (result == MessageBoxResult.Yes)
            {
                // Yes runs the whole finalization again on the UI thread; No cancels the document
                // through the base Cancelar.
                Application.Current.Dispatcher.Invoke(FinalizarDocumentoFiscal);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(Cancelar);
            }
        }

        /// <summary>
        /// Shared end of the pharmacy confirmations. It runs on the UI dispatcher, and
        /// impressaoRelatorio chooses which report queue receives the returned lines.
        /// </summary>
        private void ProcessarConfirmacaoVenda(Task<IEnumerable<string>> task, bool isPortalDrogaria, Action<IEnumerable<string>> impressaoRelatorio, long numeroDocumento)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (task.IsFaulted)
                {
                    // The pre-document is read before Cancelar so the later AnularVenda call gets
                    // the document that was being sold.
                    var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
                    task.Exception.ShowLastException();

                    // On a failed confirmation the sale is cancelled, and the PBM sale is then
                    // annulled, so nothing is printed.
                    Cancelar();

                    _farmaciaService.AnularVenda(preDocumentoFiscal, TipoConsultaPbm.Venda);
                }
                else
                {
                    // The confirmation lines are queued as a report first, so the worker started
                    // next prints them with the others.
                    impressaoRelatorio(task.Result);
                    Application.Current.Dispatcher.Invoke(ImprimirDocumentosPendentes);

                    // Only PortalDrogaria needs an explicit ConfirmarTransacao, sent with the
                    // emitted document number after printing is scheduled.
                    if (isPortalDrogaria)
                    {
                        _farmaciaService.ConfirmarTransacao(Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal, TipoConsultaPbm.Venda, numeroDocumento);
                    }
                }
            });
        }

        /// <summary>
        /// Detaches the emitter handlers so completion events no longer reach a panel that is not
        /// shown.
        /// </summary>
        public override void UnLoad()
        {
            _events?.Dispose();
            _events = null;
            base.UnLoad();
        }

        /// <summary>
        /// The loader shown here is hidden in the worker's completion handler.
        /// </summary>
        private void ImprimirDocumentosPendentes()
        {
            LoaderProcessoService.MostrarLoader("Finalizando documento fiscal");
            _bwImprimirDocumentosPendentes.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a thread-pool thread. An exception thrown by TEF printing or report printing
        /// reaches RunWorkerCompleted as Error and triggers the retry dialog.
        /// </summary>
        private void BwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            HabilitarPainel();
            TefService.Imprimir();

            // Reports are cleared only after they printed without an exception, so a retry after a
            // failure prints them again.
            EmissorService.ImprimirRelatoriosGerenciaisFinalizacao();

            EmissorService.LimparRelatoriosGerenciais();

            // Kitchen orders print last, and their own exceptions are swallowed inside
            // ImprimirPedidosRestaurante, so they never trigger the retry dialog.
            ImprimirPedidosRestaurante();
        }

        /// <summary>
        /// Each ImpressosPedido entry maps a printer, which supplies the Caminho path and
        /// AvancoPapel, to the lines built by CriarImpresso.
        /// </summary>
        private void ImprimirPedidosRestaurante()
        {
            try
            {
                foreach (var impresso in ImpressosPedido)
                {
                    // A configuration switch chooses highlighted printing for every order in this
                    // pass.
                    if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                    {
                        _impressoraNaoFiscalService.ImprimirComDestaque(impresso.Value, impresso.Key.Caminho, impresso.Key.AvancoPapel);
                    }
                    else
                    {
                        _impressoraNaoFiscalService.Imprimir(impresso.Value, impresso.Key.Caminho, impresso.Key.AvancoPapel);
                    }
                }
            }
            catch (Exception)
            {
            }

            // The dictionary is cleared in every case, so later documents do not print these
            // orders again.
            ImpressosPedido.Clear();
        }

        /// <summary>
        /// Runs on the thread that started the worker. Error is set when BwOnDoWork threw.
        /// </summary>
        private void BwImprimirDocumentosPendentesOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            LoaderProcessoService.EsconderLoader();

            if (runWorkerCompletedEventArgs.Error != null)
            {
                var result = DialogoFactory.MostrarDialogoSimNao("Erro ao imprimir documentos pendentes, deseja tentar novamente?", alinhamentoVertical: HorizontalAlignment.Center);
                if (result == MessageBoxResult.Yes)
                {
                    // Yes restarts the whole worker: TEF receipts, reports and any orders still
                    // queued.
                    _bwImprimirDocumentosPendentes.RunWorkerAsync();
                }
                else
                {
                    // Choosing No still completes finalization, so the document is closed even
                    // though printing failed.
                    TerminarFinalizacaoDocumentoFiscal();
                }
            }
            else
            {
                TerminarFinalizacaoDocumentoFiscal();
            }
        }

        /// <summary>
        /// A new list is built on each read. It lists the keyboard shortcuts and their commands for
        /// the ribbon, including FecharCommand from the base class.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho("Ctrl + F3", "Buscar consumidor", CtrlF3Command),
            new ItemMenuAtalho("F3", "Indicar consumidor", F3Command),
            new ItemMenuAtalho("Insert", "Desconto convênio",InsertCommand),
            new ItemMenuAtalho("Ctrl + O", "Observações", CtrlOCommand),
            new ItemMenuAtalho("Ctrl + T", "Aplicar ticket", CtrlTCommand),
            new ItemMenuAtalho("Esc", "Cancelar totalização", FecharCommand)
        };
        /// <summary>
        /// Prefixed to item lines in the 32-column order layout of CriarImpresso.
        /// </summary>
        public const string MarcadorNegrito = "\u0002";
        /// <summary>
        /// Set in the constructor. TCommand stays null without TEF, and XCommand stays null without
        /// the required permission or module.
        /// </summary>
        public ICommand TCommand { get; protected set; }
        public ICommand QCommand { get; protected set; }
        public ICommand ICommand { get; protected set; }
        public ICommand RCommand { get; protected set; }
        public ICommand XCommand { get; protected set; }
        public ICommand MCommand { get; protected set; }
        public ICommand PCommand { get; protected set; }
        public ICommand BCommand { get; protected set; }
        public ICommand CCommand { get; protected set; }
        public ICommand YCommand { get; protected set; }
        public ICommand VCommand { get; protected set; }
        public ICommand OCommand { get; protected set; }
        public ICommand CtrlOCommand { get; protected set; }
        public ICommand CtrlTCommand { get; protected set; }
        public ICommand F3Command { get; protected set; }
        public ICommand CtrlF3Command { get; protected set; }
        public ICommand InsertCommand { get; protected set; }
        public ICommand EndCommand { get; protected set; }

        /// <summary>
        /// The guards below are virtual so derived panels can restrict each shortcut.
        /// </summary>
        protected virtual bool PodeAbrirPainelObservacao() => true;

        /// <summary>
        /// Convênio lookup is offered only while the PDV is online.
        /// </summary>
        protected virtual bool PodeAbrirBuscaConvenio() => !PdvEstadoOffline;

        private void AbrirBuscaConvenio()
        {
            Seletor.Selecionar<PainelConvenio>();
        }

        /// <summary>
        /// Ticket lookup is also offered only while the PDV is online.
        /// </summary>
        protected virtual bool PodeAbrirBuscaTicket() => !PdvEstadoOffline;

        private void AbrirBuscaTicket()
        {
            Seletor.Selecionar<PainelBuscaTicket>();
        }

        private void AbrirBuscaConsumidor()
        {
            Seletor.Selecionar<PainelBuscaConsumidor, PainelTotalizacaoEmissorBase>();
        }

        protected virtual bool PodeAbrirBuscaConsumidor() => true;

        private void AbrirIndicaConsumidor()
        {
            Seletor.Selecionar<PainelIndicaConsumidor, PainelTotalizacaoEmissorBase>();
        }

        protected virtual bool PodeAbrirIndicaConsumidor() => true;

        /// <summary>
        /// Opens the cash drawer only with session permission, and records that permission on the
        /// current pre-document.
        /// </summary>
        private void AbrirGaveta()
        {
            var autorizacao = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirAbrirGaveta>();
            // Null means the permission was not granted, so the drawer stays closed.
            if (autorizacao == null)
            {
                return;
            }

            // The authorization is attached only when the document panel and its pre-document
            // exist; the drawer opens either way.
            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

            EmissorService.AbrirGaveta();
        }

        private bool PodeAbrirGaveta()
        {
            return true;
        }

        /// <summary>
        /// Back navigation is blocked while a TEF transaction is in progress, on top of the base
        /// rules.
        /// </summary>
        public override bool PodeVoltar()
        {
            return base.PodeVoltar() && !TransacaoTefEmAndamento();
        }

        protected override bool TransacaoTefEmAndamento()
        {
            // A missing TEF service counts as no transaction in progress.
            return TefService?.TransacaoEmAndamento ?? false;
        }

        public void AdicionarParcela(IParcela parcela)
        {
            // Null installments are ignored, so callers can pass the result of an optional builder
            // directly.
            if (parcela == null)
            {
                return;
            }

            Parcelas.Add(parcela);
        }

        /// <summary>
        /// Removes every installment of type TParcela. Except also collapses duplicates among the
        /// kept entries because it yields distinct elements; for example, [A, B, A] with B a
        /// TParcela becomes [A].
        /// </summary>
        public void LimparParcelas<TParcela>()
        {
            Parcelas = new List<IParcela>(Parcelas.Except(Parcelas.Where(x => x is TParcela)));
        }

        /// <summary>
        /// Removes only the ParcelaPrazo installments of the given payment type code; installments
        /// with other codes and other installment kinds stay.
        /// </summary>
        public void LimparParcelasPrazo(int codigoEspeciePagamento)
        {
            Parcelas = new List<IParcela>(Parcelas.Except(Parcelas.OfType<ParcelaPrazo>().Where(x => x.CodigoEspeciePagamento == codigoEspeciePagamento)));
        }

        public void LimparParcelas()
        {
            Parcelas.Clear();
        }

        /// <summary>
        /// Applies a TEF approval to the card payment item. It first merges any discount or
        /// surcharge the TEF returned into the document totals.
        /// </summary>
        public void AdicionarCartaoResposta(InformacaoTransacaoTef informacaoTransacaoTef)
        {
            if (informacaoTransacaoTef.Desconto != decimal.Zero)
            {
                // The TEF discount is added to an existing discount, but not to an existing
                // surcharge. For example, an existing discount of 5.00 plus a TEF discount of 2.50
                // gives 7.50, written as "7,50" into Informacao.Texto for AplicarDesconto to read.
                var desconto = AcrescimoDesconto.Is<Desconto>() ? AcrescimoDesconto.Valor : decimal.Zero;
                desconto += informacaoTransacaoTef.Desconto;
                Informacao.Texto = desconto.ToString(CultureInfo.InvariantCulture)
                    .Replace(",", "").Replace(".", ",");
                AplicarDesconto(false);
            }

            if (informacaoTransacaoTef.Acrescimo != decimal.Zero)
            {
                // A surcharge is merged the same way, with a comma decimal separator, before
                // AplicarAcrescimo reads Informacao.Texto.
                var acrescimo = AcrescimoDesconto.Is<Acrescimo>() ? AcrescimoDesconto.Valor : decimal.Zero;
                acrescimo += informacaoTransacaoTef.Acrescimo;
                Informacao.Texto = acrescimo.ToString(CultureInfo.InvariantCulture)
                    .Replace(",", "").Replace(".", ",");
                AplicarAcrescimo();
            }

            // The log lines below record mismatched panel state and the promotion check; they do
            // not change the flow.
            var gerarLog = new GerarLog();

            var itemPagamento = Lista.ItemSelecionado;
            if(!(itemPagamento is ICartao))
                gerarLog.GravarLog($"Item pagamento atual é do tipo: {itemPagamento?.Descricao}.");
            if (!_selecionouTef)
                gerarLog.GravarLog($"Resposta do TEF recebida com o painel fora da seleção de TEF.");

            // The card row is selected whatever was selected before, so the answer always goes to
            // the card item.
            Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int) TipoEspecie.CARTAO);
            var itemPagamentoCartao = Lista.ItemSelecionado;

            // BinInformado is set only when a card-based promotion was applied. The card actually
            // used must match both the expected BIN and the debit choice.
            if (!BinInformado.IsNullOrEmpty())
            {
                if (informacaoTransacaoTef.Bin != BinInformado || informacaoTransacaoTef.Debito != Debito)
                {
                    gerarLog.GravarLog($"BIN informado: {BinInformado}");
                    gerarLog.GravarLog($"BIN retornado: {informacaoTransacaoTef.Bin}");
                    // The card number is masked to its last four digits before it is logged.
                    gerarLog.GravarLog($"Número cartão retornado: {MascararNumeroCartao(Convert.ToString(informacaoTransacaoTef.NumeroCartao))}");
                    var debito = Debito ? "Sim" : "Não";
                    gerarLog.GravarLog($"Selecionado débito?: {debito}");
                    var debitoTransacao = informacaoTransacaoTef.Debito ? "Sim" : "Não";
                    gerarLog.GravarLog($"Retornou débito?: {debitoTransacao}");

                    DialogoFactory.MostrarDialogoConfirma("Cartão não elegível para aplicação da promoção Scanntech", false, HorizontalAlignment.Center);
                    // On a mismatch the promotion is undone, the TEF is cancelled and the panel
                    // navigates back without applying this answer. BinInformado and Debito are not
                    // reset on this path.
                    Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.DesfazerAplicacaoPromocoesScanntech();
                    Seletor.Get<PainelTotalizacaoBase>().SetarNavegouPainelPromocaoScanntechMeioPagamento(false);
                    TefService.Cancelar();
                    Seletor.Voltar();
                    return;
                }
            }

            gerarLog.GravarLog($"Chegou no AdicionarCartaoResposta.");

            (itemPagamentoCartao as ICartao)?.AdicionarCartaoResposta(informacaoTransacaoTef);

            gerarLog.GravarLog($"Passou do AdicionarCartaoResposta. Valor informado {Lista.ItemSelecionado.Valor}");

            // The promotion check values are reset so the next card transaction is not compared
            // against them.
            BinInformado = null;
            Debito = false;

            AtualizarTotal();

            gerarLog.GravarLog($"Passou do AtualizarTotal. Valor informado {informacaoTransacaoTef.Valor}");

            HabilitarPainel();

            // Reset last, after the totals are updated and the panel is enabled.
            _selecionouTef = false;
        }

        /// <summary>
        /// Keeps only the last four characters. For example, "1234567890123456" becomes
        /// "************3456". Null, empty or strings of four characters or fewer are returned
        /// unchanged.
        /// </summary>
        private static string MascararNumeroCartao(string numeroCartao)
        {
            if (string.IsNullOrEmpty(numeroCartao) || numeroCartao.Length <= 4)
            {
                return numeroCartao;
            }

            return new string('*', numeroCartao.Length - 4) + numeroCartao.Substring(numeroCartao.Length - 4);
        }

        /// <summary>
        /// Finds the wallet item by payment type code, not by the current selection, so an answer
        /// arriving after the user moved still reaches the right item.
        /// </summary>
        public void AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital,int codigoEspeciePagamento)
        {
            Lista.Itens.FirstOrDefault(item => item is ICarteiraDigital && item.EspeciePagamentoPosicionar.Equals(codigoEspeciePagamento)).ToDo<ICarteiraDigital>(
                carteiraDigital =>
                {
                    carteiraDigital?.AdicionarCartaoResposta(informacaoTransacaoCarteiraDigital);
                });

            AtualizarTotal();
            HabilitarPainel();
        }

        /// <summary>
        /// Fills the POS terminal item with the given code from the transaction result, then
        /// recomputes totals and re-enables the panel.
        /// </summary>
        public void AdicionarPagamentoTransacao(PagamentoTransacaoDto pagamentoTransacao, int codigoEspeciePagamento)
        {
            Lista.Itens.FirstOrDefault(item => item is ITerminalPos && item.EspeciePagamentoPosicionar.Equals(codigoEspeciePagamento)).ToDo<ITerminalPos>(mobile =>
            {
                mobile?.AdicionarPagamentoTransacao(pagamentoTransacao);
            });

            AtualizarTotal();
            HabilitarPainel();
        }

        /// <summary>
        /// The order of the Lista.Adicionar calls sets the order of the list. Each type is added
        /// only when EspecieVisivel allows it.
        /// </summary>
        protected override void AdicionarEspeciesPagamento()
        {
            var tef = _configuracaoClientService.ObterConfiguracao()?.Tef?.Tipo ?? TipoTef.NAO_DEFINIDO;
            // Restaurants and hotels get the same types wrapped in ItemPagamentoRestaurante, built
            // with the left selector, instead of the plain view models.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                if (EspecieVisivel((int)TipoEspecie.DINHEIRO)) Lista.Adicionar(ItemPagamentoRestaurante<DinheiroRestauranteViewModel, DinheiroViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo));
                // The card type needs a configured TEF, the same condition that creates TCommand.
                if (tef != TipoTef.NAO_DEFINIDO && EspecieVisivel((int)TipoEspecie.CARTAO)) Lista.Adicionar(ItemPagamentoRestaurante<CartaoRestauranteViewModel, CartaoViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComPainelTotalizacao(this).ComTefService(TefService).ComEmissorService(EmissorService));
                AdicionarEspecieCarteiraDigitalRestaurante(tef);
                if (EspecieVisivel((int)TipoEspecie.OUTROS)) Lista.Adicionar(ItemPagamentoRestaurante<CartaoPosRestauranteViewModel, CartaoPosViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComSeletorDireito(Seletor).ComEmissorService(EmissorService)); //Restaurante esta usando esta especie para cartao sem TEF
                if (EspecieVisivel((int)TipoEspecie.PRAZO)) Lista.Adicionar(ItemPagamentoRestaurante<PrazoRestauranteViewModel, PrazoViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComSessaoService(_sessaoService).ComSeletorDireito(Seletor));
                if (EspecieVisivel((int)TipoEspecie.PAGAMENTO_POSTERIOR)) Lista.Adicionar(ItemPagamentoRestaurante<PagamentoPosteriorRestauranteViewModel, PagamentoPosteriorViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComSessaoService(_sessaoService).ComSeletorDireito(Seletor));
                if (EspecieVisivel((int)TipoEspecie.CHEQUE)) Lista.Adicionar(ItemPagamentoRestaurante<ChequeRestauranteViewModel, ChequeViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComSessaoService(_sessaoService).ComSeletorDireito(Seletor));
                if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(106))
                {
                    if (EspecieVisivel((int)TipoEspecie.VALE_TROCA_FUNCIONARIO)) Lista.Adicionar(ItemPagamentoRestaurante<ValeTrocaRestauranteViewModel, ValeTrocaViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComSeletorDireito(Seletor).ComSessaoService(_sessaoService));
                }

                // When offline, the gift voucher and POS terminal types are left out, and the
                // method returns here.
                if (PdvEstadoOffline)
                    return;

                if (EspecieVisivel((int)TipoEspecie.VALE_PRESENTE)) Lista.Adicionar(ValePresenteViewModel.Criar().ComSeletor(Seletor));
                if (EspecieVisivel((int)TipoEspecie.TERMINAL_POS)) Lista.Adicionar(ItemPagamentoRestaurante<TerminalPosRestauranteViewModel, TerminalPosViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo).ComEmissorService(EmissorService).ComSeletorDireito(Seletor));
            }
            else
            {
                // Without a document panel pre-document, all three convênio values fall back to
                // zero and no convênio type is added.
                var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;

                var convenioFarmaciaPopular = preDocumentoFiscal?.SubsidioMinisterioSaude ?? decimal.Zero;
                // Convênio amounts come from the pre-document, so these rows start already filled
                // with the subsidy or repasse value.
                if (DadosSistema.IsFarmacia && convenioFarmaciaPopular > decimal.Zero)
                {
                    if (EspecieVisivel((int)TipoEspecie.CONVENIO_FARMACIA_POPULAR)) Lista.Adicionar(ConvenioFarmaciaPopularViewModel.Criar().ComValor(convenioFarmaciaPopular));
                }

                var convenioPbm = preDocumentoFiscal?.ValorRepassePbm ?? decimal.Zero;
                if (DadosSistema.IsFarmacia && convenioPbm > decimal.Zero)
                {
                    // Only one CONVENIO_PBM row is added per document. It uses ValorRepassePbm
                    // unless the PBM is PortalDrogaria, in which case the next block uses
                    // ValorRepassePortalDrogaria.
                    if ((preDocumentoFiscal is null || preDocumentoFiscal.RetornoConsultaPbm?.TipoPbm != TipoPbm.PortalDrogaria) && EspecieVisivel((int)TipoEspecie.CONVENIO_PBM)) Lista.Adicionar(ConvenioPbmViewModel.Criar(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm).ComValor(convenioPbm));
                }

                var convenioPortalDrogaria = preDocumentoFiscal?.ValorRepassePortalDrogaria ?? decimal.Zero;
                if (DadosSistema.IsFarmacia && convenioPortalDrogaria > decimal.Zero && preDocumentoFiscal != null)
                {
                    if (preDocumentoFiscal.RetornoConsultaPbm?.TipoPbm == TipoPbm.PortalDrogaria && EspecieVisivel((int) TipoEspecie.CONVENIO_PBM))
                        Lista.Adicionar(ConvenioPbmViewModel.Criar(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm)
                            .ComValor(convenioPortalDrogaria));
                }

                if (EspecieVisivel((int)TipoEspecie.DINHEIRO)) Lista.Adicionar(DinheiroViewModel.Criar());
                if (tef != TipoTef.NAO_DEFINIDO && EspecieVisivel((int)TipoEspecie.CARTAO)) Lista.Adicionar(CartaoViewModel.Criar().ComSeletor(Seletor).ComPainelTotalizacao(this).ComTefService(TefService).ComEmissorService(EmissorService));
                AdicionarEspecieCarteiraDigital(tef);
                if (EspecieVisivel((int)TipoEspecie.OUTROS)) Lista.Adicionar(CartaoPosViewModel.Criar().ComSeletor(Seletor).ComEmissorService(EmissorService));
                if (EspecieVisivel((int)TipoEspecie.PRAZO)) Lista.Adicionar(PrazoViewModel.Criar().ComSessaoService(_sessaoService).ComSeletor(Seletor));
                if (EspecieVisivel((int)TipoEspecie.PAGAMENTO_POSTERIOR)) Lista.Adicionar(PagamentoPosteriorViewModel.Criar().ComSessaoService(_sessaoService).ComSeletor(Seletor));
                if (EspecieVisivel((int)TipoEspecie.CHEQUE)) Lista.Adicionar(ChequeViewModel.Criar().ComSessaoService(_sessaoService).ComSeletor(Seletor));
                if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(106))
                {
                    if (EspecieVisivel((int)TipoEspecie.VALE_TROCA_FUNCIONARIO)) Lista.Adicionar(ValeTrocaViewModel.Criar().ComSeletorDireito(Seletor).ComSessaoService(_sessaoService));
                }

                // The same offline cut-off as in the restaurant branch.
                if (PdvEstadoOffline)
                    return;

                if (EspecieVisivel((int)TipoEspecie.VALE_PRESENTE)) Lista.Adicionar(ValePresenteViewModel.Criar().ComSeletor(Seletor));
                if (EspecieVisivel((int)TipoEspecie.TERMINAL_POS)) Lista.Adicionar(TerminalPosViewModel.Criar().ComEmissorService(EmissorService).ComSeletorDireito(Seletor));
            }
        }

        /// <summary>
        /// Adds up to three wallet types: the Shipay one when the ShipayConfigurado flag is set,
        /// the TEF wallet only for the TEF types listed, and the generic wallet whenever it is
        /// visible.
        /// </summary>
        private void AdicionarEspecieCarteiraDigitalRestaurante(TipoTef tef)
        {
            if (DadosSistema.ShipayConfigurado && EspecieVisivel((int)TipoEspecie.CARTEIRA_DIGITAL_SHIPAY)) Lista.Adicionar(ItemPagamentoRestaurante<CarteiraDigitalShipayRestauranteViewModel, CarteiraDigitalShipayViewModel>.Criar().ComSeletorDireito(Seletor).ComPainelTotalizacao(this).ComSeletorEsquerdo(SeletorEsquerdo).ComEmissorService(EmissorService));
            if (tef == TipoTef.STONE || tef == TipoTef.GLOBAL_TEF || tef == TipoTef.NETWORKING || tef == TipoTef.SEMPRE_TEF || tef == TipoTef.AUTOSYSTEM || tef == TipoTef.GETNET || tef == TipoTef.VERO_TEF)
            {
                if (EspecieVisivel((int)TipoEspecie.CARTEIRA_DIGITAL_TEF)) Lista.Adicionar(ItemPagamentoRestaurante<CarteiraDigitalTefRestauranteViewModel, CarteiraDigitalTefViewModel>.Criar().ComPainelTotalizacao(this).ComTefService(TefService).ComSeletorEsquerdo(SeletorEsquerdo).ComEmissorService(EmissorService));
            }
            if (EspecieVisivel((int)TipoEspecie.CARTEIRA_DIGITAL)) Lista.Adicionar(ItemPagamentoRestaurante<CarteiraDigitalRestauranteViewModel, CarteiraDigitalViewModel>.Criar().ComPainelTotalizacao(this).ComSeletorDireito(Seletor).ComSeletorEsquerdo(SeletorEsquerdo).ComEmissorService(EmissorService));
        }

        /// <summary>
        /// The plain counterpart of AdicionarEspecieCarteiraDigitalRestaurante, with the same three
        /// conditions and order.
        /// </summary>
        private void AdicionarEspecieCarteiraDigital(TipoTef tef)
        {
            if (DadosSistema.ShipayConfigurado && EspecieVisivel((int)TipoEspecie.CARTEIRA_DIGITAL_SHIPAY)) Lista.Adicionar(CarteiraDigitalShipayViewModel.Criar().ComPainelTotalizacao(this).ComSeletorDireito(Seletor).ComEmissorService(EmissorService));
            if (tef == TipoTef.STONE || tef == TipoTef.GLOBAL_TEF || tef == TipoTef.NETWORKING || tef == TipoTef.SEMPRE_TEF || tef == TipoTef.AUTOSYSTEM || tef == TipoTef.GETNET || tef == TipoTef.VERO_TEF)
            {
                if (EspecieVisivel((int)TipoEspecie.CARTEIRA_DIGITAL_TEF)) Lista.Adicionar(CarteiraDigitalTefViewModel.Criar().ComPainelTotalizacao(this).ComTefService(TefService).ComEmissorService(EmissorService));
            }
            if (EspecieVisivel((int)TipoEspecie.CARTEIRA_DIGITAL)) Lista.Adicionar(CarteiraDigitalViewModel.Criar().ComPainelTotalizacao(this).ComSeletorDireito(Seletor).ComEmissorService(EmissorService));
        }

        /// <summary>
        /// Passes itself as the retry action, so a Yes in Executar's dialog runs the whole
        /// finalization again from the top.
        /// </summary>
        protected override void FinalizarDocumentoFiscal()
        {
            Action actionPrincipal = () =>
            {
                LoaderProcessoService.MostrarLoader("Finalizando documento fiscal");
                FinalizarDocumentoFiscalEmissor();
                LoaderProcessoService.EsconderLoader();
            };

            Executar(actionPrincipal, FinalizarDocumentoFiscal, Cancelar);
        }

        /// <summary>
        /// The sequence the emitter expects: totalize, open the drawer, send the payments, identify
        /// the consumer, then finalize.
        /// </summary>
        protected virtual void FinalizarDocumentoFiscalEmissor()
        {
            try
            {
                // A null discount or surcharge is sent as a zero discount.
                var acrescimo = AcrescimoDesconto ?? Desconto.Criar().ComValor(decimal.Zero);
                DispatcherHelper.DoEvents();
                // An exception from Totalizar is swallowed, and finalization goes on to the drawer
                // and payments.
                EmissorService.Totalizar(acrescimo);
            }
            catch (Exception)
            {
                // ignored
            }

            EmissorService.AbrirGaveta();

            // Only payments with a value above zero are sent, smallest first. For example, cash
            // 10, card 0 and prazo 40 send cash then prazo and skip the card.
            foreach (var x in Lista.Itens.OrderBy(x => x.Valor).Where(x => x.Valor > decimal.Zero))
            {
                // The pre-document is marked as being paid before each payment, and DoEvents lets
                // the UI refresh between calls.
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarEmPagamento();
                DispatcherHelper.DoEvents();
                x.Emitir(EmissorService.EfetuarPagamento);
            }

            EmissorService.IdentificarConsumidor(Consumidor);

            // Promotional messages go to the emitter in Indice order.
            EmissorService.Finalizar(MensagensPromocionais.OrderBy(x => x.Indice));
        }

        /// <summary>
        /// Runs an action and, on any exception, asks whether to retry or cancel.
        /// </summary>
        protected void Executar(Action actionPrincipal, Action actionTentarNovamente, Action actionCancelar)
        {
            try
            {
                actionPrincipal();
            }
            catch (Exception ex)
            {
                // Errors whose innermost message contains "Abandonar" are not shown, but the retry
                // question is still asked.
                if (!ex.GetLastException().Message.Contains("Abandonar"))
                {
                    ex.ShowLastException();
                }
                
                var result = DialogoFactory.MostrarDialogoSimNao("Erro ao finalizar documento, deseja tentar novamente?", alinhamentoVertical: HorizontalAlignment.Center);
                if (result == MessageBoxResult.Yes)
                {
                    actionTentarNovamente();
                }
                else
                {
                    actionCancelar();
                }
            }
        }

        /// <summary>
        /// Builds kitchen orders per production printer. Label-format printers print consumption
        /// labels at once, and the others are queued in ImpressosPedido for the worker.
        /// </summary>
        protected async Task GerarImpressosPedidoRestaurante(PreDocumentoFiscal preDocumentoFiscal, string numeroDocumento)
        {
            if (!DadosSistema.ConfiguracaoDto.Saida.ImprimirPedidoNoAmbienteDeProducao.Valor)
            {
                return;
            }

            IMensagemPromocional autoAtendimentoPedidoMensagemPromocional = MensagensPromocionais.FirstOrDefault(x => x is AutoAtendimentoPedidoMensagemPromocional);

            // Nothing is printed for a table or account sale unless it is also a self-service
            // order; GerarPedidoPainelPedidoRestaurante has the same rule.
            if (MensagensPromocionais.FirstOrDefault(x => x is MesaContaMensagemPromocional).IsNotNull() && autoAtendimentoPedidoMensagemPromocional.IsNull())
            {
                return;
            }

            var itensDocumento = preDocumentoFiscal.Itens;

            // Two sources of printers are used: Impressora from the menu item and
            // ImpressoraProduto from the product. An item with both appears in both passes.
            var itens = itensDocumento.Where(x => x.Impressora.IsNotNull()).ToListEmptyWhenNull();

            var itensComImpressoraNoProduto = itensDocumento.Where(x => x.ImpressoraProduto.IsNotNull()).ToListEmptyWhenNull();

            // Descriptions from both sources, used for the denominator of the "n/total" label on
            // each order.
            var ambientesProducaoUtilizados = itens.Select(x => x.Impressora.Descricao)
                .Concat(itensComImpressoraNoProduto.Select(x => x.ImpressoraProduto.Descricao));

            IEnumerable<TicketDto> ticketsItensPeriodoEspecifico = new List<TicketDto>();

            // Valid tickets are fetched only while online. Offline, no ticket matches, so labels
            // get the default validity from RetornarDataValidade.
            if (!PdvEstadoOffline)
            {
                ticketsItensPeriodoEspecifico = DadosSistema.GetService()
                    .Canal<ITicketModuleService, IEnumerable<TicketDto>>(service => service.ObterTicketsItensPeriodoEspecifico())
                    .ToListEmptyWhenNull();
            }

            var senhaPedidoMensagemPromocional = MensagensPromocionais.FirstOrDefault(x => x is SenhaPedidoMensagemPromocional) as SenhaPedidoMensagemPromocional;

            // Stays 0 when there is no password message.
            var senha = 0;

            if (senhaPedidoMensagemPromocional.IsNotNull())
            {
                senha = senhaPedidoMensagemPromocional.Senha;
            }

            // Numbers each order across both loops. For example, two menu printers and one product
            // printer give 1, 2 and 3.
            var ambienteDaVez = 0;
            foreach (var itensImpressora in itens.Where(i => !string.IsNullOrEmpty(i.Impressora.Caminho))
                .GroupBy(x => x.Impressora.Id))
            {
                ambienteDaVez++;

                // Each group needs at least one active item, because First throws
                // InvalidOperationException otherwise.
                var impressora = itensImpressora.First(x => x.Ativo).Impressora;

                if (impressora.ImprimirEmFormadoDeEtiquetaDeConsumo)
                {
                    var listaImpressos = new List<InformacaoImpresso>();
                    foreach (var itemImpressora in itensImpressora.Where(x => x.Ativo))
                    {
                        // One label per unit of quantity; a quantity of 3 gives three labels.
                        for (var i = 0; i < itemImpressora.Quantidade; i++)
                        {
                            // With ticket validation on, each label becomes a ticket created
                            // remotely, and the printed label shows that ticket's description,
                            // value, QR code and validity.
                            if (DadosSistema.ConfiguracaoDto.Saida.UtilizarValidacaoTicketConsumo.Valor)
                            {
                                var tickets = ticketsItensPeriodoEspecifico.Where(x =>
                                    x.Detalhe.Condicao.Itens.SelectMany(a => a.Produtos.Select(b => b.ProdutoServicoEmpresaReferencia)).Contains(itemImpressora.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia.ToString())).ToListEmptyWhenNull();

                                TicketDto ticketEscolhido = null;
                                // One matching ticket is used directly. With several, the user
                                // picks one in a combo box. With none, validity runs from now
                                // until RetornarDataValidade.
                                if (tickets.Any())
                                {
                                    ticketEscolhido = tickets.Count == 1
                                        ? tickets.FirstOrDefault()
                                        : DialogoFactory.MostrarDialogoComboBox("Selecione o ticket desejado", "Tickets", tickets, "DescricaoVigenciaToText");
                                }

                                var ticketDto = new TicketDto
                                {
                                    Tipo = TipoTicket.CONSUMO,
                                    DataEmissao = DateTime.Now,
                                    Descricao = itemImpressora.Descricao.ToStringEmptyWhenNull(),
                                    Valor = itemImpressora.PrecoUnitario,
                                    PeriodoVigenciaInicial = ticketEscolhido.IsNotNull() ? ticketEscolhido.PeriodoVigenciaInicial : DateTime.Now,
                                    PeriodoVigenciaFinal = ticketEscolhido.IsNotNull() ? ticketEscolhido.PeriodoVigenciaFinal : RetornarDataValidade(),
                                    ReferenciaAmbienteProducao = impressora.Id.ToStringEmptyWhenDefault(),
                                    DescricaoAmbienteProducao = impressora.Descricao.ToStringEmptyWhenNull(),
                                    OrigemReferencia = preDocumentoFiscal.Id.ToStringEmptyWhenDefault()
                                };

                                // Each ticket creation is awaited before the next unit. A faulted
                                // call shows the error and skips only that label.
                                await DadosSistema.GetService().Canal<ITicketModuleService, Task<TicketDto>>(service =>
                                        service.AdicionarAsync(ticketDto))
                                    .ContinueWith(task =>
                                    {
                                        if (task.IsFaulted)
                                        {
                                            task.Exception.ShowLastException();
                                        }
                                        else
                                        {
                                            //funcionalidade etiqueta de consumo
                                            listaImpressos.Add(new InformacaoImpresso
                                            {
                                                Informacao = task.Result.Valor > decimal.Zero ? $"{task.Result.Descricao}\n" +
                                                $"R$ {task.Result.Valor.FormatarCampoValor(2, 0, false)}" : $"{task.Result.Descricao}",
                                                Referencia = task.Result.Referencia,
                                                TextoQrCode = task.Result.TextoQrCode,
                                                PeriodoVigenciaInicial = task.Result.PeriodoVigenciaInicial,
                                                PeriodoVigenciaFinal = task.Result.PeriodoVigenciaFinal
                                            });
                                        }
                                    });
                            }
                            else
                            {
                                //funcionalidade etiqueta de consumo
                                listaImpressos.Add(new InformacaoImpresso
                                {
                                    Informacao = $"{itemImpressora.Descricao}\n" +
                                                 $"R$ {itemImpressora.PrecoUnitario.FormatarCampoValor(2, 0, false)}"
                                });
                            }

                        }
                    }

                    foreach (var informacaoImpresso in listaImpressos)
                    {
                        IRelatorio relatorio;
                        // The report layout follows the roll width: one class for 56 to 58 mm
                        // rolls and another for all wider rolls.
                        if (DadosSistema.TamanhoBobina != TamanhoBobina.MM_56_57_58)
                        {
                            relatorio = new RelatorioFichaConsumo79Mm80Mm(informacaoImpresso,
                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                DadosSistema.RollPaper, impressora.MensagemRodapeEtiquetaConsumo,
                                numeroDocumento, impressora.ImprimirSenhaEtiquetaConsumo,
                                senha, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia);
                        }
                        else
                        {
                            relatorio = new RelatorioFichaConsumo56Mm57Mm58Mm(informacaoImpresso,
                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                DadosSistema.RollPaper, impressora.MensagemRodapeEtiquetaConsumo,
                                numeroDocumento, impressora.ImprimirSenhaEtiquetaConsumo,
                                senha, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia);
                        }

                        _impressoraNaoFiscalService.Imprimir(relatorio, impressora.Caminho);
                    }
                    // Label printers get no queued order, so skip to the next printer.
                    continue;
                }

                // Example: the second of three printers, with menu printers named "COZINHA" and
                // "BAR", gives "2/3 - COZINHA,BAR".
                var descricao = $"{ambienteDaVez}/{ambientesProducaoUtilizados.Distinct().Count()} - " +
                                $"{string.Join(",", itens.Select(x => x.Impressora.Descricao).Distinct())}";

                var impresso =
                    CriarImpresso(itensImpressora.Select(x => x).ToList(), autoAtendimentoPedidoMensagemPromocional, descricao,
                        itensImpressora.FirstOrDefault().Impressora.Descricao);

                // Keyed by printer, so each printer gets one order per document.
                ImpressosPedido.Add(impressora, impresso);
            }
            // Second pass over printers set on the product itself, with the same label or queue
            // logic as the first.
            foreach (var itensImpressora in itensComImpressoraNoProduto.Where(i => !string.IsNullOrEmpty(i.ImpressoraProduto.Caminho))
                .GroupBy(x => x.ImpressoraProduto.Id))
            {
                ambienteDaVez++;

                var impressora = itensImpressora.First(x => x.Ativo).ImpressoraProduto;

                if (impressora.ImprimirEmFormadoDeEtiquetaDeConsumo)
                {
                    var listaImpressos = new List<InformacaoImpresso>();
                    foreach (var itemImpressora in itensImpressora.Where(x => x.Ativo))
                    {
                        for (var i = 0; i < itemImpressora.Quantidade; i++)
                        {
                            if (DadosSistema.ConfiguracaoDto.Saida.UtilizarValidacaoTicketConsumo.Valor)
                            {
                                // Ticket matching here has the same rules as in the menu-printer
                                // pass.
                                var tickets = ticketsItensPeriodoEspecifico.Where(x =>
                                    x.Detalhe.Condicao.Itens.SelectMany(a => a.Produtos.Select(b => b.ProdutoServicoEmpresaReferencia)).Contains(itemImpressora.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia.ToString())).ToListEmptyWhenNull();

                                TicketDto ticketEscolhido = null;
                                if (tickets.Any())
                                {
                                    ticketEscolhido = tickets.Count == 1
                                        ? tickets.FirstOrDefault()
                                        : DialogoFactory.MostrarDialogoComboBox("Selecione o ticket desejado", "Tickets", tickets, "DescricaoVigenciaToText");
                                }

                                var ticketDto = new TicketDto
                                {
                                    Tipo = TipoTicket.CONSUMO,
                                    DataEmissao = DateTime.Now,
                                    Descricao = itemImpressora.Descricao.ToStringEmptyWhenNull(),
                                    Valor = itemImpressora.PrecoUnitario,
                                    PeriodoVigenciaInicial = ticketEscolhido.IsNotNull() ? ticketEscolhido.PeriodoVigenciaInicial : DateTime.Now,
                                    PeriodoVigenciaFinal = ticketEscolhido.IsNotNull() ? ticketEscolhido.PeriodoVigenciaFinal : RetornarDataValidade(),
                                    ReferenciaAmbienteProducao = impressora.Id.ToStringEmptyWhenDefault(),
                                    DescricaoAmbienteProducao = impressora.Descricao.ToStringEmptyWhenNull(),
                                    OrigemReferencia = preDocumentoFiscal.Id.ToStringEmptyWhenDefault()
                                };

                                await DadosSistema.GetService().Canal<ITicketModuleService, Task<TicketDto>>(service =>
                                        service.AdicionarAsync(ticketDto))
                                    .ContinueWith(task =>
                                    {
                                        if (task.IsFaulted)
                                        {
                                            task.Exception.ShowLastException();
                                        }
                                        else
                                        {
                                            //funcionalidade etiqueta de consumo
                                            listaImpressos.Add(new InformacaoImpresso
                                            {
                                                Informacao = task.Result.Valor > decimal.Zero ? $"{task.Result.Descricao}\n" +
                                                $"R$ {task.Result.Valor.FormatarCampoValor(2, 0, false)}" : $"{task.Result.Descricao}",
                                                Referencia = task.Result.Referencia,
                                                TextoQrCode = task.Result.TextoQrCode,
                                                PeriodoVigenciaInicial = task.Result.PeriodoVigenciaInicial,
                                                PeriodoVigenciaFinal = task.Result.PeriodoVigenciaFinal
                                            });
                                        }
                                    });
                            }
                            else
                            {
                                //funcionalidade etiqueta de consumo
                                listaImpressos.Add(new InformacaoImpresso
                                {
                                    Informacao = $"{itemImpressora.Descricao}\n" +
                                                 $"R$ {itemImpressora.PrecoUnitario.FormatarCampoValor(2, 0, false)}"
                                });
                            }

                        }
                    }

                    foreach (var informacaoImpresso in listaImpressos)
                    {
                        IRelatorio relatorio;
                        if (DadosSistema.TamanhoBobina != TamanhoBobina.MM_56_57_58)
                        {
                            relatorio = new RelatorioFichaConsumo79Mm80Mm(informacaoImpresso,
                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                DadosSistema.RollPaper, impressora.MensagemRodapeEtiquetaConsumo,
                                numeroDocumento, impressora.ImprimirSenhaEtiquetaConsumo,
                                senha, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia);
                        }
                        else
                        {
                            relatorio = new RelatorioFichaConsumo56Mm57Mm58Mm(informacaoImpresso,
                                DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                DadosSistema.RollPaper, impressora.MensagemRodapeEtiquetaConsumo,
                                numeroDocumento, impressora.ImprimirSenhaEtiquetaConsumo,
                                senha, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia);
                        }

                        _impressoraNaoFiscalService.Imprimir(relatorio, impressora.Caminho);
                    }
                    continue;
                }

                // The printer list after the dash comes from product printers in this pass.
                var descricao = $"{ambienteDaVez}/{ambientesProducaoUtilizados.Distinct().Count()} - " +
                                $"{string.Join(",", itensComImpressoraNoProduto.Select(x => x.ImpressoraProduto.Descricao).Distinct())}";

                var impresso =
                    CriarImpresso(itensImpressora.Select(x => x).ToList(), autoAtendimentoPedidoMensagemPromocional, descricao,
                        itensImpressora.FirstOrDefault().ImpressoraProduto.Descricao);

                ImpressosPedido.Add(impressora, impresso);
            }
        }

        /// <summary>
        /// Validity end used for labels with no matching ticket: today plus the configured number
        /// of days, at the configured hour and minute, with zero seconds. For example, 5 days with
        /// an end time of 23:59 gives the fifth day from now at 23:59:00.
        /// </summary>
        private DateTime RetornarDataValidade()
        {
            var sabado = DateTime.Now.AddDays(DadosSistema.ConfiguracaoDto.Saida.DiasValidadeTicketConsumo.Valor);
            return new DateTime(sabado.Year, sabado.Month, sabado.Day, DadosSistema.ConfiguracaoDto.Saida.HoraFinalValidadeTicketConsumo.Valor.Hour, DadosSistema.ConfiguracaoDto.Saida.HoraFinalValidadeTicketConsumo.Valor.Minute, 0);
        }

        /// <summary>
        /// Sends the active items of the document to the restaurant service as production-panel
        /// orders, when the business is a restaurant or hotel and the setting is on.
        /// </summary>
        protected void GerarPedidoPainelPedidoRestaurante(long numeroDocumento, IEnumerable<ItemDocumentoFiscal> itensDocumentoFiscal)
        {
            if (!DadosSistema.IsRestauranteOuHotel || !DadosSistema.ConfiguracaoDto.Saida.UtilizarPainelPedidosPontoDeVenda.Valor)
            {
                return;
            }

            IMensagemPromocional autoAtendimentoPedidoMensagemPromocional = MensagensPromocionais.FirstOrDefault(x => x is AutoAtendimentoPedidoMensagemPromocional);

            if (MensagensPromocionais.FirstOrDefault(x => x is MesaContaMensagemPromocional).IsNotNull() && autoAtendimentoPedidoMensagemPromocional.IsNull())
            {
                return;
            }

            //Atribui na prop Quantidade a quantidade em uma prop de imprimir
            var itensPedido = new List<ItemPedidoRestauranteDto>();
            var senhaPedidoMensagemPromocional = MensagensPromocionais.FirstOrDefault(x => x is SenhaPedidoMensagemPromocional) as SenhaPedidoMensagemPromocional;

            var senha = 0;

            if (senhaPedidoMensagemPromocional.IsNotNull())
            {
                senha = senhaPedidoMensagemPromocional.Senha;
            }

            foreach (var item in itensDocumentoFiscal)
            {
                // Only active items are sent, and an item whose quantity is zero first takes its
                // print quantity.
                if (item.Ativo)
                {
                    if (item.Quantidade == default)
                    {
                        item.ComQuantidade(item.QuantidadeImprimirAmbienteProducao);
                    }

                    // The document number goes into NumeroMesaConta. Observations and removed
                    // components are prefixed with "-- ", the same way CriarImpresso prints them.
                    itensPedido.Add(new ItemPedidoRestauranteDto
                    {
                        EmpresaReferencia = DadosSistema.EmpresaLogada.Id,
                        AmbienteProducaoProduto = ImpressoraProjection.ProjectedAsDto(item.ProdutoServicoLocal.ImpressoraProduto),
                        AmbienteProducaoCardapio = ImpressoraProjection.ProjectedAsDto(item.Impressora),
                        GarcomNome = item.Vendedor?.Nome ?? string.Empty,
                        GarcomReferencia = item.Vendedor?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                        ItemMesaContaReferencia = item.ItemMesaContaReferencia.ToStringEmptyWhenNull(),
                        Descricao = item.Descricao.ToStringEmptyWhenNull(),
                        Codigo = item.Codigo.ToStringEmptyWhenNull(),
                        Unidade = item.UnidadeMedida.ToStringEmptyWhenNull(),
                        Quantidade = item.Quantidade,
                        ValorUnitario = item.PrecoUnitario,
                        DataHora = item.DataHora,
                        Observacoes = item.Observacoes.Select(x => $"-- {x}"),
                        Cancelado = item.Ativo,
                        ComponentesRemovidos = item.ProdutoServicoLocal.To<ProdutoLocal>()?.GetComponentesRemovidos()?.Select(x => $"-- Sem {x.ProdutoDescricao}".ToUpper()) ?? Enumerable.Empty<string>(),
                        Delivery = false,
                        SelecionadoParaEntrega = false,
                        Senha = senha,
                        NumeroMesaConta = numeroDocumento,
                        TituloAutoAtendimento = !autoAtendimentoPedidoMensagemPromocional.IsNull() ? $"Autoatendimento: {autoAtendimentoPedidoMensagemPromocional.To<AutoAtendimentoPedidoMensagemPromocional>().SenhaAutoAtendimento}" : string.Empty
                    });
                }
            }

            // Called even when no item is active, in which case the list is empty.
            DadosSistema.GetService().Canal<IRestauranteModuleService>(service => service.GerarPedidoPainelPedidoRestaurante(itensPedido));
        }


        /// <summary>
        /// Builds the text lines of one kitchen order. The narrow 32-column layout is used only for
        /// 56 to 58 mm rolls with a non-ECF emitter; every other case uses the 40-column layout.
        /// </summary>
        private IEnumerable<string> CriarImpresso(IEnumerable<ItemDocumentoFiscal> itens,
            IMensagemPromocional autoAtendimentoPedidoMensagemPromocional,
            string ambientesProducao, string ambiente)
        {
            var impresso = new List<string>();
            if (DadosSistema.ConfiguracaoDto.Saida?.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao?.Valor ?? false)
            {
                // The optional header band is 32 or 42 characters wide, depending on the roll.
                int quantidadeDeCaracteresDaFonte = DadosSistema.TamanhoBobina == TamanhoBobina.MM_56_57_58 ? 32 : 42;
                AdicionarInformacaoAmbienteProducao(ambientesProducao, ambiente, quantidadeDeCaracteresDaFonte, impresso);
            }

            impresso.Add("IMPRESSO PEDIDO");

            if (Consumidor.IsNotNull())
            {
                impresso.Add($"PESSOA: {Consumidor?.Pessoa?.Nome.ToStringEmptyWhenNull()}");
            }

            if (autoAtendimentoPedidoMensagemPromocional.IsNotNull())
            {
                impresso.Add($"Autoatendimento: {autoAtendimentoPedidoMensagemPromocional.To<AutoAtendimentoPedidoMensagemPromocional>().SenhaAutoAtendimento}");
            }

            var senhaPedidoMensagemPromocional = MensagensPromocionais.FirstOrDefault(x => x is SenhaPedidoMensagemPromocional) as SenhaPedidoMensagemPromocional;

            if (senhaPedidoMensagemPromocional.IsNotNull())
            {
                impresso.Add($"SENHA: {senhaPedidoMensagemPromocional.Senha}    ");
            }

            // ECF emitters always get the wide layout, even on a narrow roll.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.MM_56_57_58 && EmissorService.IsNot<IEcfService>())
            {
                impresso.Add("".PadRight(32, '-'));

                impresso.Add(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor
                    ? $"{"CODIGO - DESCRICAO",-27} QTD"
                    : $"{"DESCRICAO",-27} QTD");


                impresso.Add("".PadRight(32, '-'));

                foreach (var item in itens)
                {
                    if (item.Ativo)
                    {
                        // Items with zero quantity take their print quantity; this changes the
                        // item itself, and the total line below uses the new value.
                        if (item.Quantidade == default)
                        {
                            item.ComQuantidade(item.QuantidadeImprimirAmbienteProducao);
                        }

                        var textDescricao = DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor
                              ? $"{MarcadorNegrito}{item.Codigo} - {(string.IsNullOrEmpty(item.DescricaoMenuRapido) ? item.Descricao.ToUpper() : item.DescricaoMenuRapido.ToUpper())}"
                            : $"{MarcadorNegrito}{item.Descricao.ToUpper()}";



                        // Long descriptions take two lines: the first with the opening 32
                        // characters, the second with the next piece and the quantity. Shorter
                        // ones fit on one line with the quantity, right-aligned in 6 columns.
                        if (textDescricao.Length > 25)
                        {
                            impresso.Add($"{MarcadorNegrito}{textDescricao.RemoverAcentos(false).CopiarTexto(0, 32).PadRight(32)}");
                            // The narrow layout prints quantity with up to three optional
                            // decimals, so 2 prints as "2" and 1.5 keeps its decimal.
                            impresso.Add($"{MarcadorNegrito}{textDescricao.RemoverAcentos(false).CopiarTexto(32, 24).PadRight(25)} {item.Quantidade,6:#0.###}");
                        }
                        else
                        {
                            impresso.Add($"{MarcadorNegrito}{textDescricao.CopiarTexto(0, 24).ToUpper().PadRight(25)} {item.Quantidade,6:#0.###}");
                        }


                        foreach (var removido in item.ProdutoServicoLocal.To<ProdutoLocal>()?.GetComponentesRemovidos()
                                                  ?? Enumerable.Empty<ComponenteBase>())
                        {
                            impresso.Add($"Sem {removido}".ToUpper());
                        }

                        foreach (var obs in item.Observacoes)
                        {
                            impresso.Add($"-- {obs}");
                        }

                        // The salesperson is printed only when set and not the IsNenhum
                        // placeholder.
                        if (item.Vendedor.IsNotNull() && !item.Vendedor.IsNenhum)
                        {
                            impresso.Add($"VENDEDOR: {item.Vendedor.Nome.CopiarTexto(31).PadRight(32)}");
                        }

                        impresso.Add("".PadRight(32, '-'));
                    }
                }

                impresso.Add(
                    $"Soma da quantidade de itens: {itens.Where(x => x.Ativo).Sum(x => x.Quantidade)}");

                impresso.Add(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").PadLeft(15));
                impresso.Add(new string('-', 32));
            }
            else
            {
                impresso.Add("".PadRight(40, '-'));

                impresso.Add(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor
                    ? $"{"CODIGO - DESCRICAO",-36} QTD" : $"{"DESCRICAO",-36} QTD");

                foreach (var item in itens)
                {
                    if (item.Ativo)
                    {
                        if (item.Quantidade == default)
                        {
                            item.ComQuantidade(item.QuantidadeImprimirAmbienteProducao);
                        }

                        // Unlike the narrow layout, lines here have no MarcadorNegrito prefix.
                        var textDescricao = DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor
                              ? $"{item.Codigo} - {(string.IsNullOrEmpty(item.DescricaoMenuRapido) ? item.Descricao.ToUpper() : item.DescricaoMenuRapido.ToUpper())}"
                              : $"{item.Descricao.ToUpper()}";

                        // The wide layout splits descriptions longer than 33 characters, first
                        // into 40 characters and then the next 33 plus the quantity. Quantities
                        // always show three decimals, so 2 prints as 2.000 in the current culture.
                        if (textDescricao.Length > 33)
                        {
                            impresso.Add($"{textDescricao.RemoverAcentos(false).CopiarTexto(0, 40).PadRight(40)}");
                            impresso.Add($"{textDescricao.RemoverAcentos(false).CopiarTexto(40, 33).PadRight(33)} {item.Quantidade,6:#0.000}");
                        }
                        else
                        {
                            impresso.Add($"{textDescricao.RemoverAcentos(false).CopiarTexto(0, 32).PadRight(33)} {item.Quantidade,6:#0.000}");
                        }


                        // The wide layout prints removed components with "-- " and their product
                        // description; the narrow layout prints the component object itself.
                        foreach (var removido in item.ProdutoServicoLocal.To<ProdutoLocal>()?.GetComponentesRemovidos() ?? Enumerable.Empty<ComponenteBase>())
                        {
                            impresso.Add($"-- Sem {removido.ProdutoDescricao}".ToUpper());
                        }

                        foreach (var obs in item.Observacoes)
                        {
                            impresso.Add($"-- {obs}");
                        }

                        if (item.Vendedor.IsNotNull() && !item.Vendedor.IsNenhum)
                        {
                            impresso.Add($"VENDEDOR: {item.Vendedor.Nome.PadRight(32)}");
                        }

                        impresso.Add("".PadRight(40, '-'));
                    }
                }

                impresso.Add($"Soma da quantidade de itens: {itens.Where(x => x.Ativo).Sum(x => x.Quantidade)}");

                impresso.Add(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").PadLeft(15));
                impresso.Add(new string('-', 40));

                return impresso;
            }


            return impresso;
        }

        /// <summary>
        /// Adds a five-line header: separator, centred printer name, separator, list of printers,
        /// separator. For example, width 32 and "COZINHA" give 12 dashes, the name and 11 dashes,
        /// 32 characters in total. The name must not be longer than the width, or the padding width
        /// becomes negative and PadLeft throws.
        /// </summary>
        private static void AdicionarInformacaoAmbienteProducao(string ambientesToText, string ambiente, int caracteres, ICollection<string> linhas)
        {
            var tamanhoDaLinha = caracteres - ambiente.Length;
            var espacoESquerda = "".PadLeft((tamanhoDaLinha - 1) / 2, '-');
            var espacoEsDireita = "".PadRight((tamanhoDaLinha - 2) / 2, '-');

            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{espacoESquerda} {ambiente.ToUpper()} {espacoEsDireita}");
            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{ambientesToText.ToUpper()}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// The installments are copied to the pre-document before they are cleared, and both steps
        /// come before the base completion.
        /// </summary>
        protected override void TerminarFinalizacaoDocumentoFiscal()
        {
            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarParcelas(Parcelas.ToList());
            LimparParcelas();

            base.TerminarFinalizacaoDocumentoFiscal();
        }

        /// <summary>
        /// Cancels the TEF and drops the installments before the emitter is told, so no card or
        /// installment state remains.
        /// </summary>
        protected override void ExecutarCancelamento()
        {
            HabilitarPainel();
            TefService.Cancelar();
            LimparParcelas();

            if (DadosSistema.IsFarmacia)
            {
                // A pharmacy sale with an IdFarmaciaPopular or a PBM answer cancels the whole
                // document, with an authorization in the logged user's name; any other sale only
                // undoes the finalization.
                if (!string.IsNullOrWhiteSpace(Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.IdFarmaciaPopular) || Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.RetornoConsultaPbm.IsNotNull())
                {
                    EmissorService.Cancelar(DocumentoFiscalFechado.Criar(), new AutorizacaoPafEcf(DadosSistema.NomeUsuario));
                }
                else
                {
                    EmissorService.CancelarFinalizacao();
                }
            }
            else
            {
                EmissorService.CancelarFinalizacao();
            }
            // Runs after the emitter cancellation in every branch, when a pre-document exists.
            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.Cancelar(EmissorService.Tipo);
        }

        /// <summary>
        /// Detaches the worker handlers attached in the constructor before the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            _bwImprimirDocumentosPendentes.DoWork -= BwOnDoWork;
            _bwImprimirDocumentosPendentes.RunWorkerCompleted -= BwImprimirDocumentosPendentesOnRunWorkerCompleted;
            base.Dispose();
        }

        /// <summary>
        /// After closing, if the left side shows the totalization panel, its history is reset, and
        /// the quick menu is opened again if it was in that history.
        /// </summary>
        public override void FecharMethod()
        {
            base.FecharMethod();
            if (!(SeletorEsquerdo.Painel is PainelEsquerdoTotalizacao))
            {
                return;
            }

            // Read before VoltarTudo, which resets the history that this check looks at.
            var existeMenuRapido = SeletorEsquerdo.Historico.Any(x => x is PainelMenuRapidoPontoDeVenda);
            SeletorEsquerdo.VoltarTudo();
            if (existeMenuRapido)
            {
                SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
            }
        }
    }
}
