/*
 * Lists the active Shipay digital wallets, lets the operator pick one and starts a payment for a
 * preset amount. The payment is charged either to a consumer given through SetarPessoaEValor or to
 * the fiscal pre-document of PainelDocumentoFiscal. Load subscribes to the service's payment
 * events, and EnterMethod only sends the request, so the outcome always arrives through those
 * handlers. A created order shows its QR code, approval hands transaction data to the receiving,
 * table/credit or totalization panel, and expiry or cancellation closes the panel. _emPagamento
 * holds the pending order: while it is set, Enter is disabled, Ctrl+P prints and Esc cancels
 * instead of closing.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    using System;
    using DevExpress.Mvvm;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Aggregates;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.KeyGesture;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Infraestrutura.Models.DadosSistema;
    using Interfaces;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Prism.Wpf.Region.Attributes;
    using Reports;

    [PainelLocal]
    public class PainelBuscaCarteiraDigitalShipay 
        : PainelListaBase<PainelBuscaCarteiraDigitalShipay, CarteiraDigitalShipayLocal>,
        IAtalhos, IPainelBusca, IMenuRibbon
    {
        #region Propriedades
        private readonly IShipayService _shipayService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IImpressaoRelatorioService _impressoraNaoFiscalService;
        private readonly IDisplayService _displayService;
        /// <summary>
        /// Left-side selector that hosts the QR code and message panels; the base Seletor hosts
        /// this panel and the panels that receive the result.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        #endregion

        #region Variaveis Instanciadas
        /// <summary>
        /// Amount charged, printed and reported; it must be set through SetarValor or
        /// SetarPessoaEValor before Enter, and FecharPainel does not reset it.
        /// </summary>
        private decimal _valorPagamento;
        /// <summary>
        /// Order stored by PagamentoCriadoEvent; non-null means a payment is waiting for the
        /// customer. FecharPainel clears it, and so does any failed Pagar or cancel task.
        /// </summary>
        private OrderResponse _emPagamento;
        /// <summary>
        /// When set, Enter charges this consumer instead of the pre-document and approval follows
        /// the receiving path; it is cleared after an approval.
        /// </summary>
        private ConsumidorLocal _consumidor;
        /// <summary>
        /// Read only on a consumer approval to choose PainelAdicionarMesaContaCreditoCliente over
        /// PainelRecebimento, and reset there.
        /// </summary>
        private bool _isMesaContaCreditoCliente;
        #endregion

        #region Variveis Hardcode
        /// <summary>
        /// Pause after an approval before the panel closes: 1500 ms, or 1.5 s.
        /// </summary>
        private const int MilisegundosExibicaoAprovado = 1500;
        #endregion

        #region Construtores
        /// <summary>
        /// Leaves every service and command null; only the constructor below wires the panel up.
        /// </summary>
        public PainelBuscaCarteiraDigitalShipay()
        {
        }

        public PainelBuscaCarteiraDigitalShipay(Seletor<IPainel> seletorDireito,
            Seletor<IPainel> seletorEsquerdo,
            IShipayService shipayService,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IImpressaoRelatorioService impressoraNaoFiscalService,
            IDisplayService displayService)
            : base(seletorDireito)
        {
            // Setup errors are shown to the user rather than thrown, so the panel can still be
            // created with its commands left null.
            try
            {
                _impressoraNaoFiscalService = impressoraNaoFiscalService;
                _displayService = displayService;
                _seletorEsquerdo = seletorEsquerdo;
                _shipayService = shipayService;
                _pessoaRepositoryRead = pessoaRepositoryRead;

                // Esc is always enabled because PodeVoltar returns true; FecharMethod decides
                // between cancelling and closing.
                FecharCommand = new DelegateCommand(FecharMethod, PodeVoltar);
                // Ctrl+P stays disabled until PagamentoCriadoEvent stores an order, because the
                // printout needs its QR text.
                CtrlPCommand = new CustomDelegateCommand(new KeyGestureControl(Key.P),
                    Imprimir, PodeImprimir);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        #endregion

        #region Comandos
        private bool PodeImprimir()
        {
            return _emPagamento != null;
        }

        private void Imprimir()
        {
            try
            {
                // Builds the receipt from the amount, the selected wallet's description and the
                // order's copy-and-paste QR text.
                RelatorioQrCodePagamentoDigital relatorio = RelatorioQrCodePagamentoDigital.Criar()
                    .ComValor(_valorPagamento)
                    .ComFormaPagamento(Lista.ItemSelecionado.Descricao)
                    .ComTextoQrCode(_emPagamento.qr_code_text);

                // The returned task is not awaited, so the catch below only sees errors raised
                // while starting the print.
                _impressoraNaoFiscalService.ImprimirRelatorio40ColunasAsync(relatorio, "Pagamento Digital", DateTime.Today.ToString("dd/MM/yyyy"));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
        #endregion
        
        #region Implementação Interface
        public override void Load()
        {
            // Handlers are attached before the wallets load, so they are in place before any
            // payment can start.
            AssinarEventos();
            CarregarCarteiras();
        }

        private void CarregarCarteiras()
        {
            // Clearing first keeps a second Load from duplicating the wallets.
            Lista.Limpar();
            LoaderProcessoService.MostrarLoader("Carregando carteiras...");
            _shipayService.ObterCarteiras()
                .ContinueWith(task =>
                {
                    // The continuation runs off the UI thread, so list and loader changes are sent
                    // back to it through ThreadPrincipal.
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        // On failure the list stays empty, so PodeEnterCommand keeps Enter
                        // disabled.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        //adiciona carteiras ativas no Shipay
                        Lista.Adicionar(task.Result.Where(wallet => wallet.active)
                            .Select(wallet =>
                                CarteiraDigitalShipayLocal.Criar().ComDescricao(wallet.name))
                            .ToArray());

                        Lista.PosicionarNoPrimeiro();
                        RecuperarFoco();
                    });
                });
        }

        public override void EnterMethod()
        {
            // The loader stays up after a successful request; FecharPainel or ErroEvent hides it
            // later, and a faulted task hides it below.
            LoaderProcessoService.MostrarLoader("Processando...");

            if (HelperObject.IsNotNull(_consumidor))
            {
                // The selected wallet name is passed to Pagar together with the consumer and the
                // amount.
                var cartaoCredito = Lista.ItemSelecionado.Descricao;

                _shipayService.Pagar(_consumidor, _valorPagamento, cartaoCredito)
                    .ContinueWith(task => ThreadPrincipal.Executar(() =>
                    {
                        // A task that completes without fault only means the request went through;
                        // the order itself arrives through PagamentoCriadoEvent.
                        if (!task.IsFaulted)
                            return;

                        LoaderProcessoService.EsconderLoader();
                        HelperException.ShowLastException(task.Exception);
                        // Clearing the order lets Esc close the panel and Enter be used again.
                        _emPagamento = null;
                    }));
            }
            else
            {
                // Without a selected wallet no request is sent.
                if (HelperObject.IsNull(Lista) || !Lista.PossuiItemSelecionado)
                    return;

                // In the pre-document branch the charge is tied to the PreDocumentoFiscal held by
                // PainelDocumentoFiscal in the right-side selector.
                var preDocumento = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
                var carteiraDigital = Lista.ItemSelecionado.Descricao;

                _shipayService.Pagar(preDocumento, _valorPagamento, carteiraDigital)
                    .ContinueWith(task => ThreadPrincipal.Executar(() =>
                    {
                        if (!task.IsFaulted)
                            return;

                        LoaderProcessoService.EsconderLoader();
                        
                        HelperException.ShowLastException(task.Exception);

                        _emPagamento = null;
                    }));
            }
        }
        #endregion

        #region Métodos Auxiliares

        public override void FecharMethod()
        {
            // Esc with a pending order cancels it, and a later PagamentoCanceladoEvent then closes
            // the panel; with no order it closes at once.
            if (HelperObject.IsNotNull(_emPagamento))
            {
                CancelarPagamento();
            }
            else
            {
                FecharPainel();
            }
        }

        private void CancelarPagamento()
        {
            // The QR code panel is removed before the dialog, so the customer no longer sees a
            // code for an order that is being cancelled.
            FecharPainelQrCode();

            DialogoFactory.MostrarDialogoConfirma(
                string.Format("O pagamento pendente com ID {0} será cancelado.", _emPagamento.order_id), false, HorizontalAlignment.Center);

            LoaderProcessoService.MostrarLoader("Cancelando pagamento...");
            _shipayService.CancelarPagamento(_emPagamento.order_id)
                .ContinueWith(task =>
                    ThreadPrincipal.Executar(() =>
                    {
                        // Success is left to PagamentoCanceladoEvent. On failure the order is
                        // cleared, so the next Esc closes the panel instead of retrying the
                        // cancel.
                        if (!task.IsFaulted)
                            return;
                        LoaderProcessoService.EsconderLoader();
                        HelperException.ShowLastException(task.Exception);
                        _emPagamento = null;
                    }));
        }

        void ShipayServiceOnPagamentoExpiradoEvent(object o, OrderStatusResponse orderStatusResponse)
        {
            var mensagem = "O tempo limite para confirmação do pagamento foi excedido";

            // The left message panel gets a timed message (timer value 5), and the dialog adds the
            // order id.
            _seletorEsquerdo.Get<PainelMensagem>().AlterarMensagemTimer(mensagem, 5);
            DialogoFactory.MostrarDialogoConfirma(
                string.Format("{0}. ID do pagamento: {1}.", mensagem, orderStatusResponse.order_id), false, HorizontalAlignment.Center);
            // Closing also unsubscribes the handlers, so no later event for this order reaches the
            // panel.
            FecharPainel();
        }

        void ShipayServiceOnPagamentoCanceladoEvent(object o, OrderStatusResponse orderStatusResponse)
        {
            var mensagem = "O pagamento foi cancelado";

            _seletorEsquerdo.Get<PainelMensagem>().AlterarMensagemTimer(mensagem, 5);
                DialogoFactory.MostrarDialogoConfirma(
                string.Format("{0}. ID do pagamento: {1}.", mensagem, orderStatusResponse.order_id), false, HorizontalAlignment.Center);
            FecharPainel();
        }

        /// <summary>
        /// Approval marks the QR panel approved, plays a sound, shows a timed message, then waits
        /// MilisegundosExibicaoAprovado before closing and passing on the result.
        /// </summary>
        void ShipayServiceOnPagamentoAprovadoEvent(object o, OrderStatusResponse orderStatusResponse)
        {
            AlertaSonoro.TocarSomNotificacao(SomNotificacao.Sucesso);
            _seletorEsquerdo.Get<PainelEsquerdoQrCode>().SetarPagamentoAprovado(true);
            _seletorEsquerdo.Get<PainelMensagem>().AlterarMensagemTimer("Pagamento aprovado", 3);
            if (HelperObject.IsNotNull(_consumidor))
            {
                DormirAsync(MilisegundosExibicaoAprovado, x =>
                {
                    // FecharPainel clears _emPagamento but not _valorPagamento, so the amount is
                    // still available for the transaction data below.
                    FecharPainel();
                    // The wallet name is used as both network and type, order_id as NSU, and
                    // wallet_payment_id as the end-to-end id and as the authorization code (empty
                    // string when null).
                    var informacaoTransacao = InformacaoTransacaoCarteiraDigital.Criar()
                        .ComValor(_valorPagamento)
                        .ComNsu(orderStatusResponse.order_id)
                        .ComRede(orderStatusResponse.wallet)
                        .ComTipo(orderStatusResponse.wallet)
                        .ComAdministradoraCartao(RetornarAdministradoraCartao(orderStatusResponse.wallet))
                        .ComEndToEndId(orderStatusResponse.wallet_payment_id)
                        .ComCodigoAutorizacaoTransacao(orderStatusResponse.wallet_payment_id.ToStringEmptyWhenNull())
                        .Build();

                    if (_isMesaContaCreditoCliente)
                    {
                        // The flag is reset before use, so the next approval takes the
                        // PainelRecebimento path unless SetarMesaContaCreditoCliente(true) is
                        // called again.
                        _isMesaContaCreditoCliente = false;
                        Seletor.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoCarteiraDigitalShipay(informacaoTransacao);
                    }
                    else
                    {
                        // PainelRecebimento is flagged as finished by digital wallet before it
                        // receives the transaction.
                        Seletor.Get<PainelRecebimento>().SetarFinalizadoEmCarteiraDigital(true);
                        Seletor.Get<PainelRecebimento>().FinalizarPagamentoCarteiraDigital(informacaoTransacao);
                    }

                    // Without a new SetarPessoaEValor call, the next Enter on this instance
                    // charges the pre-document instead.
                    _consumidor = null;
                });
            }
            else
            {
                DormirAsync(MilisegundosExibicaoAprovado, x =>
                {
                    FecharPainel();
                    // With no consumer, the result is added as a card response to the totalization
                    // panel under the CarteiraDigital payment form.
                    Seletor.Get<PainelTotalizacaoEmissorBase>().AdicionarCartaoResposta(
                        InformacaoTransacaoCarteiraDigital.Criar()
                            .ComValor(_valorPagamento)
                            .ComNsu(orderStatusResponse.order_id)
                            .ComRede(orderStatusResponse.wallet)
                            .ComTipo(orderStatusResponse.wallet)
                            .ComAdministradoraCartao(RetornarAdministradoraCartao(orderStatusResponse.wallet))
                            .ComEndToEndId(orderStatusResponse.wallet_payment_id)
                            .ComCodigoAutorizacaoTransacao(orderStatusResponse.wallet_payment_id.ToStringEmptyWhenNull())
                            .Build(),
                        (int) FormasPagamentoPdv.CarteiraDigital);
                });
            }
        }

        /// <summary>
        /// Picks the card administrator among the active ones: first the one whose Id matches the
        /// configured Shipay reference, else the first whose networks contain the uppercased
        /// network name when there are several, else the last active one, or null when there are
        /// none.
        /// </summary>
        private Pessoa RetornarAdministradoraCartao(string rede)
        {
            IEnumerable<Pessoa> administradorasAtivas = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));

            Pessoa administradoraCartao = null;

            // A configured reference that matches no active administrator is ignored and the
            // lookup falls through to the network match.
            if (!ConfiguracaoDto.Geral.AdministradoraCartaoShipay.Referencia.IsNullOrEmpty())
            {
                Pessoa administradoraSalvaEmConfig = administradorasAtivas.FirstOrDefault(x => x.Id.Equals(ConfiguracaoDto.Geral.AdministradoraCartaoShipay.Referencia.TryParseReferencia()));
                if (HelperObject.IsNotNull(administradoraSalvaEmConfig))
                {
                    return administradoraSalvaEmConfig;
                }
            }

            // With exactly one active administrator its networks are never checked: that one is
            // returned by LastOrDefault.
            if (administradorasAtivas.Count() > 1)
            {
                // Each candidate is cast to Juridica. With network "abc", the first administrator
                // whose Redes contains "ABC" is chosen.
                administradoraCartao = administradorasAtivas.FirstOrDefault(x =>
                    ((Juridica)x).AdministradoraCartao.Redes.Contains(rede.ToUpper()));
            }

            return administradoraCartao ?? administradorasAtivas.LastOrDefault();
        }

        void ShipayServiceOnPagamentoCriadoEvent(object o, OrderResponse orderResponse)
        {
            // Storing the order enables Ctrl+P and switches Esc to cancelling.
            _emPagamento = orderResponse;

            // The left panel gets both the QR image and the copy-and-paste text and is brought
            // forward.
            _seletorEsquerdo.Get<PainelEsquerdoQrCode>().SetarQrCode(orderResponse.qr_code)
                .SetarQrCodeCopiaCola(orderResponse.qr_code_text);
            _seletorEsquerdo.Selecionar<PainelEsquerdoQrCode>();

            _seletorEsquerdo.Get<PainelMensagem>().AlterarMensagem("Escaneie e pague pelo seu celular");
            // The text is lowercased before the check, so only codes containing br.gov.bcb are
            // also sent to the customer display, with the fixed values 250, 60 and 35.
            if (orderResponse.qr_code_text.ToLower().Contains("br.gov.bcb"))
            {
                _displayService.ApresentaQrCode(orderResponse.qr_code_text, 250, 60, 35);
            }
            // Focus returns here so that Esc and Ctrl+P reach this panel while the QR code is
            // shown.
            RecuperarFoco();
        }

        private void FecharPainel()
        {
            // The customer display is reset to its default image before the handlers are removed
            // and the panels are popped.
            _displayService.InicializaDisplay();
            _displayService.ApresentarImagemPadrao();
            _emPagamento = null;
            // Unsubscribing pairs with AssinarEventos in Load, so a later Load attaches each
            // handler only once.
            DesassinarEventos();
            FecharPainelQrCode();
            FecharPainelCarteiraDigital();
            LoaderProcessoService.EsconderLoader();
        }

        private void FecharPainelCarteiraDigital()
        {
            // It steps back only when this panel is on top, so a repeated close does not pop an
            // unrelated panel.
            if (HelperObject.Is<PainelBuscaCarteiraDigitalShipay>(Seletor.Painel))
            {
                Seletor.Voltar();
            }
        }

        private void FecharPainelQrCode()
        {
            // The left selector is popped only when the QR panel is current; with the message
            // panel on top it is left as is.
            if (HelperObject.Is<PainelEsquerdoQrCode>(_seletorEsquerdo.Painel))
            {
                _seletorEsquerdo.Voltar();
            }
        }

        void ShipayServiceOnErroEvent(object sender, Exception exception)
        {
            LoaderProcessoService.EsconderLoader();
            HelperException.ShowLastException(exception);
        }

        private void AssinarEventos()
        {
            _shipayService.PagamentoCriadoEvent += ShipayServiceOnPagamentoCriadoEvent;
            _shipayService.PagamentoAprovadoEvent += ShipayServiceOnPagamentoAprovadoEvent;
            _shipayService.PagamentoCanceladoEvent += ShipayServiceOnPagamentoCanceladoEvent;
            _shipayService.PagamentoExpiradoEvent += ShipayServiceOnPagamentoExpiradoEvent;
            _shipayService.ErroEvent += ShipayServiceOnErroEvent;
        }

        private void DesassinarEventos()
        {
            _shipayService.PagamentoCriadoEvent -= ShipayServiceOnPagamentoCriadoEvent;
            _shipayService.PagamentoAprovadoEvent -= ShipayServiceOnPagamentoAprovadoEvent;
            _shipayService.PagamentoCanceladoEvent -= ShipayServiceOnPagamentoCanceladoEvent;
            _shipayService.PagamentoExpiradoEvent -= ShipayServiceOnPagamentoExpiradoEvent;
            _shipayService.ErroEvent -= ShipayServiceOnErroEvent;
        }
        #endregion

        #region Propriedades da Interface IAtalhos, IButtonsControl e IPainelBusca
        public string Titulo
        {
            get { return "Carteira Digital"; }
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override bool PodeEnterCommand()
        {
            // Enter needs a selected wallet and no pending order, which prevents a second payment
            // while one waits for the customer.
            return _emPagamento == null && HelperObject.IsNotNull(Lista) && Lista.PossuiItemSelecionado;
        }
        #endregion

        #region Métodos Públicos
        public void SetarValor(decimal valor)
        {
            _valorPagamento = valor;
        }

        /// <summary>
        /// The parameter defaults to false, so a call without arguments clears the table/credit
        /// mode.
        /// </summary>
        public void SetarMesaContaCreditoCliente(bool isMesaContaCreditoCliente = false)
        {
            _isMesaContaCreditoCliente = isMesaContaCreditoCliente;
        }

        /// <summary>
        /// Setting a consumer sends the next Enter down the consumer branch and the next approval
        /// down the receiving path.
        /// </summary>
        public void SetarPessoaEValor(ConsumidorLocal consumidor, decimal valor)
        {
            _consumidor = consumidor;
            _valorPagamento = valor;
        }
        #endregion

        #region Propriedades Atalhos
        public IReadOnlyCollection<string> Atalhos
        {
            get
            {
                // A new list is built on each read.
                return new List<string>
                {
                    "[ Enter ] Confirmar",
                    "[ ESC ] Sair/Cancelar",
                    "[ Ctrl+P ] Imprimir"
                };
            }
        }

        public IEnumerable<ItemMenuAtalho> MenuRibbon
        {
            get
            {
                // Enter and Esc get new DelegateCommands on each read, but they use the same
                // methods and guards as the panel's commands; CtrlPCommand is shared and supplies
                // its own key label.
                return new List<ItemMenuAtalho>
                {
                    new ItemMenuAtalho("Enter", "Escolher carteira", new DelegateCommand(EnterMethod, PodeEnterCommand)),
                    new ItemMenuAtalho("Esc", "Sair/Cancelar", new DelegateCommand(FecharMethod, PodeVoltar)),
                    new ItemMenuAtalho(CtrlPCommand.KeyGesture.Descricao, "Imprimir", CtrlPCommand)
                };
            }
        }

        public CustomDelegateCommand CtrlPCommand { get; set; }
        #endregion
    }
}
