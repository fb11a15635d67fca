/*
 * Connects a point-of-sale screen to a single TEF instance, which handles electronic card
 * transactions. It configures which provider is enabled from the client configuration and starts
 * initialization, administrative, card and digital-wallet operations on separate background
 * workers. It routes the TEF callbacks back to the current operating mode's panels on the main
 * thread. Those callbacks are ECF and non-fiscal value queries, messages, payment responses and
 * cancel commands. Crt and CartDigi store the sale totals, the ECF index and the routing flags in
 * fields before their worker starts, and the callbacks read those fields later.
 * SetarModoFuncionamento must run before a payment or message callback arrives, because those
 * handlers dereference _modoFuncionamento.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Subscriptions are created in the constructor and stay live until DesassinarEventos is
    /// called.
    /// </summary>
    public class TefService : ITefService
    {
        /// <summary>
        /// Holds every Rx subscription made in AssinarEventos so that DesassinarEventos can dispose
        /// them together.
        /// </summary>
        private CompositeDisposable _subscriptions;
        /// <summary>
        /// Written by ProcessarSubTotalETotalAPagar and returned as text when the TEF asks for the
        /// subtotal through the InfoEcf or InfoNaoFiscal callbacks.
        /// </summary>
        private decimal _subtotal;
        /// <summary>
        /// The payments total minus what the pending TEF responses already paid or discounted;
        /// returned when the TEF asks for the movement value.
        /// </summary>
        private decimal _totalAPagar;
        private readonly ISessaoService _sessaoService;
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly IEventPublisher _eventPublisher;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private IModoFuncionamento _modoFuncionamento;
        public ConfiguracaoTef ConfiguracaoTef { get; set; }
        /// <summary>
        /// A single Tef instance is shared by all four workers, the callbacks and the synchronous
        /// methods such as Cnc and Imprimir.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef _tef = new MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef();
        /// <summary>
        /// There is one worker per operation kind; each IsBusy check blocks only a second run of
        /// the same kind, so workers of different kinds can use _tef at the same time.
        /// </summary>
        private readonly BackgroundWorker _bwInicial;
        private readonly BackgroundWorker _bwAdm;
        private readonly BackgroundWorker _bwCrt;
        private readonly BackgroundWorker _bwCartDigi;
        /// <summary>
        /// Set by Crt or CartDigi before their worker starts and passed to the TEF as a string when
        /// the worker runs.
        /// </summary>
        private int _indiceEspecieEcf;
        /// <summary>
        /// Decides in the payment callback whether the response goes to the receiving panels or to
        /// the totalization emitter panel; Imprimir also passes it to the TEF printout.
        /// </summary>
        private bool _isRecebimentoPdv;
        /// <summary>
        /// Routes the next card response in receiving mode to the table/account credit panel; the
        /// payment callback clears it after that single use.
        /// </summary>
        private bool _isMesaContaCreditoCliente;
        private IEnumerable<TefCombustivel> _tefCombustiveis;
        /// <summary>
        /// Counts only the card and wallet workers; initialization and administrative runs are not
        /// treated as a transaction.
        /// </summary>
        public bool TransacaoEmAndamento => _bwCrt.IsBusy || _bwCartDigi.IsBusy;

        /// <summary>
        /// Subscribing here means TEF and configuration events are handled as soon as the object
        /// exists, even before an operating mode is set.
        /// </summary>
        public TefService(ISessaoService sessaoService, IArquivoAuxiliarService arquivoAuxiliarService, IEventPublisher eventPublisher, IConfiguracaoClientService configuracaoClientService, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _sessaoService = sessaoService;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _eventPublisher = eventPublisher;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            // A null configuration leaves ConfiguracaoTef null, and InicializarPropriedades then
            // returns without enabling any provider.
            ConfiguracaoTef = configuracaoClientService.ObterConfiguracao()?.Tef;
            _bwInicial = new BackgroundWorker();
            _bwAdm = new BackgroundWorker();
            _bwCrt = new BackgroundWorker();
            _bwCartDigi = new BackgroundWorker();

            AssinarEventos();
        }
        /// <summary>
        /// Fiscal-coupon mode prints TEF receipts for the customer, and every other mode prints
        /// them for the establishment. The method then applies the configuration and starts
        /// background initialization. The configuration handler also calls it with the current
        /// mode, which may be null; the type test then yields Estabelecimento.
        /// </summary>
        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _modoFuncionamento = modoFuncionamento;
            _tef.SetarImpressao(modoFuncionamento is ModoFuncionamentoCupomFiscal ? TefTipo.Impressao.Cliente : TefTipo.Impressao.Estabelecimento);
            InicializarPropriedades();
            Inicializar(_tef);
        }
        /// <summary>
        /// Copies configuration and company data onto the Tef object; with no configuration or an
        /// inactive type it returns before touching anything.
        /// </summary>
        public void InicializarPropriedades()
        {
            var configTef = ConfiguracaoTef;
            if (configTef == null || configTef.Tipo == TipoTef.Inativo)
            {
                return;
            }
            // Enables only the provider that matches the configured type; a type not listed here
            // enables none in this call.
            switch (ConfiguracaoTef.Tipo)
            {
                case TipoTef.Payment:
                    _tef.TefPayGo.Habilitado = true;
                    // Habilitado was just set to true, so this assigns false; the same pattern
                    // repeats for every provider below.
                    _tef.TefPayGo.AutoAtivarGerenciadorPadrao = !_tef.TefPayGo.Habilitado;
                    break;
                case TipoTef.CapptaSAT:
                    _tef.TefCappta.Habilitado = true;
                    _tef.TefCappta.AutoAtivarGerenciadorPadrao = !_tef.TefCappta.Habilitado;
                    break;
                case TipoTef.Getcard:
                    _tef.TefGetcard.Habilitado = true;
                    _tef.TefGetcard.AutoAtivarGerenciadorPadrao = !_tef.TefGetcard.Habilitado;
                    break;
                case TipoTef.SITEF:
                    _tef.TefSitef.Habilitado = true;
                    _tef.TefSitef.AutoAtivarGerenciadorPadrao = !_tef.TefSitef.Habilitado;
                    break;
                case TipoTef.ElginPay:
                    _tef.TefElgin.Habilitado = true;
                    _tef.TefElgin.AutoAtivarGerenciadorPadrao = !_tef.TefElgin.Habilitado;
                    break;
                case TipoTef.Dial:
                    _tef.TefDial.Habilitado = true;
                    _tef.TefDial.AutoAtivarGerenciadorPadrao = !_tef.TefDial.Habilitado;
                    break;
                case TipoTef.Comnect:
                    _tef.TefComnectGpTef.Habilitado = true;
                    _tef.TefComnectGpTef.AutoAtivarGerenciadorPadrao = !_tef.TefComnectGpTef.Habilitado;
                    break;
                case TipoTef.Destaxa:
                    _tef.TefDestaxa.Habilitado = true;
                    _tef.TefDestaxa.AutoAtivarGerenciadorPadrao = !_tef.TefDestaxa.Habilitado;
                    break;
                case TipoTef.Auttar:
                    _tef.TefAuttar.Habilitado = true;
                    _tef.TefAuttar.AutoAtivarGerenciadorPadrao = !_tef.TefAuttar.Habilitado;
                    break;
            }

            // One receipt copy when SiTef is enabled, two otherwise.
            _tef.NumeroVias = !_tef.TefSitef.Habilitado ? 2 : 1;
            _tef.Identificacao.NomeAplicacao = _arquivoAuxiliarService.NomeAplicativo;
            // Company name and document come from the profile currently selected in the session.
            _tef.Identificacao.RazaoSocial = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Nome;
            _tef.Identificacao.Cnpj = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.CpfCnpj;
            _tef.Identificacao.SoftwareHouse = _arquivoAuxiliarService.RazaoSocialSoftwareHouse;
            _tef.Identificacao.CnpjSoftwareHouse = _arquivoAuxiliarService.Cnpj;
            _tef.Identificacao.VersaoAplicacao = _arquivoAuxiliarService.VersaoAplicativo;
        }
        /// <summary>
        /// When the initialization worker is already running, the request is dropped rather than
        /// queued.
        /// </summary>
        public void Inicializar(MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef tef)
        {
            if (!_bwInicial.IsBusy)
            {
                _bwInicial.RunWorkerAsync(tef);
            }
        }
        /// <summary>
        /// Runs on the initialization worker or synchronously on the caller's thread, for example
        /// from Cnc or ProcessarSubTotalETotalAPagar. It first waits for the ECF when the emitter
        /// is an EcfService. It then publishes the Tef and initializes each enabled provider that
        /// is not yet initialized. Finally it makes the first enabled provider the current manager;
        /// with none enabled, the current manager is left unchanged.
        /// </summary>
        private void TestarTefInicializado(MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef tef)
        {
            (_modoFuncionamento?.EmissorService as EcfService)?.AguardarEcfCarregado();
            _eventPublisher.Publish(tef);

            var listaTef = tef.ListaTef.Where(x => x.Habilitado && !x.Inicializado);
            foreach (var item in listaTef)
            {
                item.Inicializar();
            }

            var tefAtual = tef.ListaTef.FirstOrDefault(x => x.Habilitado);
            if (tefAtual != null)
            {
                tef.GerenciadorPadraoAtual = tefAtual.Tipo;
            }
        }
        private void AssinarEventos()
        {
            _subscriptions = new CompositeDisposable
            {
                _eventPublisher.GetEvent<ConfiguracaoClient>(config =>
                {
                    // A configuration change re-reads the TEF section and reruns the whole setup
                    // and initialization with the current mode.
                    ConfiguracaoTef = config?.Tef;
                    SetarModoFuncionamento(_modoFuncionamento);
                }),
                _tef.WhenInfoEcfEvent.Subscribe(args =>
                {
                    // Only the subtotal and movement-value queries are answered; any other InfoEcf
                    // kind leaves Retorno untouched.
                    switch (args.InfoEcf)
                    {
                        case TefTipo.InfoEcf.Subtotal:
                            args.Retorno = _subtotal.ToStringOrEmpty();
                            break;
                        case TefTipo.InfoEcf.ValorMovimento:
                            args.Retorno = _totalAPagar.ToStringOrEmpty();
                            break;
                    }
                }),
                _tef.WhenInfoNaoFiscalEvent.Subscribe(args =>
                {
                    // The non-fiscal queries are answered from the same two fields as the ECF
                    // queries.
                    switch (args.InfoNaoFiscal)
                    {
                        case TefTipo.InfoNaoFiscal.Subtotal:
                            args.Retorno = _subtotal.ToStringOrEmpty();
                            break;
                        case TefTipo.InfoNaoFiscal.ValorMovimento:
                            args.Retorno = _totalAPagar.ToStringOrEmpty();
                            break;
                    }
                }),
                _tef.WhenAguardarRespEvent.Subscribe(args =>
                {
                    // A wait with zero seconds of timeout is interrupted immediately; any other
                    // wait continues.
                    if (args.SegundosTimeOut == 0)
                    {
                        args.Interromper = true;
                    }
                }),
                _tef.WhenExibirMensagemEvent.Subscribe(args =>
                {
                    // Dialogs and panel changes are marshalled to the UI thread because TEF events
                    // are raised from the worker threads.
                    ThreadPrincipal.Executar(() =>
                    {
                        switch (args.Tipo)
                        {
                            case TefTipo.OperacaoMensagem.Aviso:
                                // After a notice is confirmed, the totalization panel is enabled
                                // again.
                                DialogoFactory.MostrarDialogoConfirma(args.Mensagem, false);
                                ThreadPrincipal.Executar(() =>
                                {
                                    _modoFuncionamento.SeletorDireito.Get<PainelTotalizacaoBase>().HabilitarPainel();
                                });
                                break;
                            case TefTipo.OperacaoMensagem.ConfirmacaoOuCancelamento:
                                // Only Yes maps to Sim; any other dialog result becomes Nao.
                                var retorno = DialogoFactory.MostrarDialogoSimNao(args.Mensagem, false);
                                args.Resultado = retorno == System.Windows.MessageBoxResult.Yes
                                    ? TefTipo.ResultadoMensagem.Sim
                                    : TefTipo.ResultadoMensagem.Nao;
                                break;
                        }
                    });
                }),
                _tef.WhenPagamentoEvent.Subscribe(args =>
                {
                    // Receiving mode sends the response to one of three places, checked in order:
                    // the table/account credit panel when that flag is set, the wallet path of
                    // PainelRecebimento, or its card path. Any other mode may add a promotional
                    // first-copy message and then adds the response to the totalization emitter
                    // panel as a wallet or a card entry.
                    ThreadPrincipal.Executar(() =>
                    {
                        // The card administrator is resolved before any branch, so this call
                        // throws when no administrator is registered.
                        var pessoaAdministradoraCartao = RetornarAdministradoraCartao(args.Resposta.Rede);
                        if (_isRecebimentoPdv)
                        {
                            if (_isMesaContaCreditoCliente)
                            {
                                // Cleared before use so that a later response goes through the
                                // normal receiving path unless Crt sets the flag again.
                                _isMesaContaCreditoCliente = false;

                                // Falls back to NumeroAutorizacao when CodigoAutorizacaoTransacao
                                // is empty; every branch below uses the same fallback.
                                _modoFuncionamento.SeletorDireito.Get<PainelAdicionarMesaContaCreditoCliente>().FinalizarPagamentoCartao(InformacaoTransacaoTef.Criar()
                                    .ComRede(args.Resposta.Rede)
                                    .ComDebito(args.Resposta.Debito)
                                    .ComCodigoAutorizacaoTransacao(args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty() ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty() : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull())
                                    .ComAdministradoraCartao(pessoaAdministradoraCartao)
                                    .ComNumeroParcelas(args.Resposta.QtdParcelas)
                                    .Build());

                                return;
                            }

                            // For wallets, the end-to-end id falls back to the authorization code
                            // when EndToEnd is empty.
                            if (args.Resposta.IsCarteiraDigital)
                            {
                                _modoFuncionamento.SeletorDireito.Get<PainelRecebimento>().SetarFinalizadoEmCarteiraDigital(true);
                                _modoFuncionamento.SeletorDireito.Get<PainelRecebimento>().FinalizarPagamentoCarteiraDigital(
                                    InformacaoTransacaoCarteiraDigital.Criar()
                                        .ComValor(args.Valor)
                                        .ComNsu(args.Resposta.Nsu)
                                        .ComRede(args.Resposta.Rede)
                                        .ComTipo(args.Resposta.TipoCarteiraDigital)
                                        .ComAdministradoraCartao(pessoaAdministradoraCartao)
                                        .ComCodigoAutorizacaoTransacao(args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty() ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty() : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull())
                                        .ComEndToEndId(args.Resposta.EndToEnd.IsNullOrEmpty() ? args.Resposta.CodigoAutorizacaoTransacao.ToStringOrEmpty() : args.Resposta.EndToEnd.ToStringEmptyWhenNull())
                                        .ComPspPagador(args.Resposta.PspPagador)
                                        .Build());

                                return;
                            }

                            _modoFuncionamento.SeletorDireito.Get<PainelRecebimento>().FinalizarPagamentoCartao(InformacaoTransacaoTef.Criar()
                                .ComRede(args.Resposta.Rede)
                                .ComDebito(args.Resposta.Debito)
                                .ComCodigoAutorizacaoTransacao(args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty() ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty() : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull())
                                .ComAdministradoraCartao(pessoaAdministradoraCartao)
                                .ComNumeroParcelas(args.Resposta.QtdParcelas)
                                .Build());

                            return;
                        }

                        // The reduced first copy is shown as a promotional message only for a
                        // single-card sale.
                        if (!_tef.MultiplosCartoes && args.Resposta.PrimeiraViaReduzida)
                        {
                            _modoFuncionamento.SeletorDireito.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(TefMensagemPromocional.Criar().Com1Via(args.Resposta.ImagemComprovante1AVia));
                        }

                        if (args.Resposta.IsCarteiraDigital)
                        {
                            // Wallet responses are recorded with the CartaoCartaoDebito origin
                            // type and keep the second-copy receipt image as the printed text.
                            _modoFuncionamento.SeletorDireito.Get<PainelTotalizacaoEmissorBase>().AdicionarCartaoResposta(InformacaoTransacaoCarteiraDigital.Criar()
                                    .ComValor(args.Valor)
                                    .ComNsu(args.Resposta.Nsu)
                                    .ComRede(args.Resposta.Rede)
                                    .ComCodigoAutorizacaoTransacao(args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty() ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty() : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull())
                                    .ComAdministradoraCartao(pessoaAdministradoraCartao)
                                    .ComImpresso(args.Resposta.ImagemComprovante2AVia)
                                    .ComTipo(args.Resposta.TipoCarteiraDigital)
                                    .ComEndToEndId(args.Resposta.EndToEnd.IsNullOrEmpty() ? args.Resposta.CodigoAutorizacaoTransacao.ToStringOrEmpty() : args.Resposta.EndToEnd.ToStringEmptyWhenNull())
                                    .ComPspPagador(args.Resposta.PspPagador)
                                    .Build(),
                                DocumentoOrigemTipo.CartaoCartaoDebito);

                            return;
                        }

                        // Card responses carry the full detail of the transaction: withdrawal,
                        // debit flag, discount, surcharge, card number, customer, administrator
                        // name, installments and the second-copy image.
                        _modoFuncionamento.SeletorDireito.Get<PainelTotalizacaoEmissorBase>().AdicionarCartaoResposta(InformacaoTransacaoTef.Criar()
                            .ComValor(args.Valor)
                            .ComNsu(args.Resposta.Nsu)
                            .ComRede(args.Resposta.Rede)
                            .ComSaque(args.Resposta.Saque)
                            .ComDebito(args.Resposta.Debito)
                            .ComDesconto(args.Resposta.Desconto)
                            .ComAcrescimo(args.Resposta.Acrescimo)
                            .ComCodigoAutorizacaoTransacao(args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty() ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty() : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull())
                            .ComAdministradoraCartao(pessoaAdministradoraCartao)
                            .ComNumeroCartao(args.Resposta.NumeroCartao)
                            .ComNomeCliente(args.Resposta.NomeCliente)
                            .ComNomeAdministradora(args.Resposta.NomeAdministradora)
                            .ComNumeroParcelas(args.Resposta.QtdParcelas)
                            .ComImpresso(args.Resposta.ImagemComprovante2AVia)
                            .Build());
                    });
                }),
                _tef.WhenComandarEcfEvent.Subscribe(args =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // Only the cancel command is acted on, by cancelling the mode's
                        // totalization panel.
                        switch (args.Operacao)
                        {
                            case TefTipo.OperacaoEcf.Cancelar:
                                _modoFuncionamento.PainelTotalizacao.Cancelar();
                                break;
                        }
                    });
                }),
                _tef.WhenComandarNaoFiscalEvent.Subscribe(args =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // The non-fiscal cancel command triggers the same panel cancellation as
                        // the ECF one.
                        switch (args.Operacao)
                        {
                            case TefTipo.OperacaoNaoFiscal.Cancelar:
                                _modoFuncionamento.PainelTotalizacao.Cancelar();
                                break;
                        }
                    });
                })
            };

            // All four workers share one completion handler, which reacts only to errors.
            _bwInicial.DoWork += BwInicialOnDoWork;
            _bwInicial.RunWorkerCompleted += BwOnRunWorkerCompleted;
            _bwAdm.DoWork += BwAdmOnDoWork;
            _bwAdm.RunWorkerCompleted += BwOnRunWorkerCompleted;
            _bwCrt.DoWork += BwCrtOnDoWork;
            _bwCrt.RunWorkerCompleted += BwOnRunWorkerCompleted;
            _bwCartDigi.DoWork += BwCartDigiOnDoWork;
            _bwCartDigi.RunWorkerCompleted += BwOnRunWorkerCompleted;
        }
        /// <summary>
        /// The administrator set in the TEF configuration is used when it resolves to a legal
        /// person with card-administrator data. Otherwise the method queries all active
        /// administrators. When there are more than one, it picks the first whose networks include
        /// the upper-cased network name. If nothing matches, or there is exactly one, the last one
        /// is returned. Example: three active administrators and none lists "CIELO" returns the
        /// third.
        /// </summary>
        private Pessoa RetornarAdministradoraCartao(string rede)
        {
            if (!ConfiguracaoTef.AdministradoraCartaoReferencia.IsObjectIdDefaultOrEmpty())
            {
                var pessoaAdministradoraCartaoDefinida = _pessoaRepositoryRead.GetById(ConfiguracaoTef.AdministradoraCartaoReferencia.TryParseReferencia());
                if (pessoaAdministradoraCartaoDefinida.IsNotNull()
                    && pessoaAdministradoraCartaoDefinida.IsJuridica
                    && pessoaAdministradoraCartaoDefinida.To<Juridica>().AdministradoraCartao.IsNotNull())
                {
                    return pessoaAdministradoraCartaoDefinida;
                }
            }

            var administradoraCartoes = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));
            Pessoa pessoaAdministradoraCartao = null;
            if (administradoraCartoes.Count() > 1)
            {
                pessoaAdministradoraCartao = administradoraCartoes.FirstOrDefault(x => ((Juridica)x).AdministradoraCartao.Redes.Contains(rede.ToUpper()));
            }
            // Because the match is only tried when the list has entries, this throws only when no
            // active administrator exists.
            if (pessoaAdministradoraCartao.IsNull() && !administradoraCartoes.Any())
                throw new Exception("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.");

            return pessoaAdministradoraCartao ?? administradoraCartoes.LastOrDefault();
        }
        #region Events BackGroundWorker
        /// <summary>
        /// The argument is the Tef instance handed to Inicializar.
        /// </summary>
        private void BwInicialOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            TestarTefInicializado((MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef)doWorkEventArgs.Argument);
        }
        /// <summary>
        /// A successful run does nothing here. On error the exception is shown, and the
        /// totalization panel is enabled again on the UI thread when a mode is set.
        /// </summary>
        private void BwOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (runWorkerCompletedEventArgs.Error == null)
                return;

            HelperException.ShowLastException(runWorkerCompletedEventArgs.Error, "");
            if (_modoFuncionamento == null)
                return;

            ThreadPrincipal.Executar(() =>
            {
                _modoFuncionamento?.SeletorDireito.Get<PainelTotalizacaoBase>().HabilitarPainel();
            });
        }
        private void BwAdmOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Initialization is checked on the worker before the administrative menu opens on the
            // current manager.
            TestarTefInicializado(_tef);
            _tef.Adm(TefTipo.GerenciadorPadrao.Atual);
        }
        private void BwCrtOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The amount arrives boxed as the worker argument and is unboxed as decimal. The fuel
            // list stored by Crt goes along with the request.
            _tef.Crt((decimal)doWorkEventArgs.Argument, _indiceEspecieEcf.ToString(), "0", 0, _tefCombustiveis);
            // The panel is enabled only after Crt returns; if Crt throws, this line is skipped and
            // the completion handler enables the panel instead.
            ThreadPrincipal.Executar(() =>
            {
                _modoFuncionamento.SeletorDireito.Get<PainelTotalizacaoBase>().HabilitarPainel();
            });
        }
        private void BwCartDigiOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Same flow as the card worker, except that no fuel list is passed.
            _tef.CartDigi((decimal)doWorkEventArgs.Argument, _indiceEspecieEcf.ToString(), "0", 0);
            ThreadPrincipal.Executar(() =>
            {
                _modoFuncionamento.SeletorDireito.Get<PainelTotalizacaoBase>().HabilitarPainel();
            });
        }
        #endregion
        #region Terminadores
        public void Terminar()
        {
            // Terminates only when at least one provider has been initialized.
            if (_tef.ListaTef != null && _tef.ListaTef.Any(x => x.Inicializado))
            {
                _tef.Terminar(TefTipo.GerenciadorPadrao.Atual);
            }
        }
        public void Cancelar()
        {
            // Pending transactions are cancelled only when at least one response is pending.
            if (_tef.RespostasPendentes.Count > 0)
            {
                _tef.CancelarTransacoesPendentes();
            }
        }
        #endregion
        #region Métodos Tef

        //Usado para transações menu do Administrativo do TEF
        public void Adm()
        {
            // A second administrative request while one is running is ignored.
            if (!_bwAdm.IsBusy)
            {
                _bwAdm.RunWorkerAsync();
            }
        }
        // Usado para transações de cartão Debito / Credito
        public void Crt(decimal valor, decimal subTotal, decimal totalPagamentos, bool possuiAcrescimoDesconto, int indiceEspecieEcf, bool isRecebimentoPdv = false, IEnumerable<TefCombustivel> tefCombustiveis = null, bool isMesaContaCreditoCliente = false)
        {
            // A missing card administrator is reported in a dialog before any state is changed or
            // the worker starts.
            try
            {
                var administradoraCartoes = ObterAdministradorasCartao();
                if (!administradoraCartoes.Any())
                    throw new Exception("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.");

                // These fields and the totals are written before the busy check, so a call that is
                // ignored because a card worker is running still replaces them.
                _indiceEspecieEcf = indiceEspecieEcf;
                _tefCombustiveis = tefCombustiveis;
                // Amount adjustment by the TEF is allowed only when the sale has no surcharge or
                // discount.
                _tef.SuportaReajuste = !possuiAcrescimoDesconto;
                _isRecebimentoPdv = isRecebimentoPdv;
                _isMesaContaCreditoCliente = isMesaContaCreditoCliente;

                ProcessarSubTotalETotalAPagar(valor, subTotal, totalPagamentos);

                if (_bwCrt.IsBusy)
                {
                    new GerarLog().GravarLog("TEF: transação de cartão ignorada, já existe uma em andamento.");
                    return;
                }

                // The amount becomes the worker argument that BwCrtOnDoWork unboxes.
                _bwCrt.RunWorkerAsync(valor);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
            }
        }
        /// <summary>
        /// The same active card-administrator query that RetornarAdministradoraCartao falls back
        /// to.
        /// </summary>
        public IEnumerable<Pessoa> ObterAdministradorasCartao()
        {
            return _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));
        }
        // Usado para transações de cancelamento
        public bool Cnc(string rede, string nsu, DateTime dataHoraTransacao, decimal valor, bool forcarCancelamento = false)
        {
            // Runs synchronously on the caller's thread, including initialization. Any exception
            // is shown in a dialog and reported as false.
            try
            {
                TestarTefInicializado(_tef);
                return _tef.Cnc(rede, nsu, dataHoraTransacao, valor, forcarCancelamento);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                return false;
            }
        }
        // Usado para transações de Carteira Digital
        public void CartDigi(decimal valor, decimal subTotal, decimal totalPagamentos, bool possuiAcrescimoDesconto, int indiceEspecieEcf, bool isRecebimentoPdv = false)
        {
            // Follows the same order as Crt, but leaves the fuel list and the table/account credit
            // flag as they were last set.
            try
            {
                var administradoraCartoes = ObterAdministradorasCartao();
                if (!administradoraCartoes.Any())
                    throw new Exception("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.");

                _indiceEspecieEcf = indiceEspecieEcf;
                _tef.SuportaReajuste = !possuiAcrescimoDesconto;
                _isRecebimentoPdv = isRecebimentoPdv;

                ProcessarSubTotalETotalAPagar(valor, subTotal, totalPagamentos);

                if (_bwCartDigi.IsBusy)
                {
                    new GerarLog().GravarLog("TEF: transação de carteira digital ignorada, já existe uma em andamento.");
                    return;
                }

                _bwCartDigi.RunWorkerAsync(valor);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
            }
        }
        /// <summary>
        /// The amount still to pay is the payments total minus what the pending responses already
        /// paid or discounted. Example: subTotal 100, totalPagamentos 0, valor 100 and nothing
        /// pending give _totalAPagar 0; 100 equals 0 + 100, so MultiplosCartoes is false. With
        /// totalPagamentos 40 and valor 100 it becomes true.
        /// </summary>
        private void ProcessarSubTotalETotalAPagar(decimal valor, decimal subTotal, decimal totalPagamentos)
        {
            _subtotal = subTotal;
            _totalAPagar = totalPagamentos;
            _totalAPagar -= _tef.RespostasPendentes.TotalPago + _tef.RespostasPendentes.TotalDesconto;
            // The multiple-card decision is made only for the first transaction; later cards in
            // the same sale keep it.
            if (_tef.RespostasPendentes.Count == 0)
            {
                _tef.MultiplosCartoes = _subtotal != _totalAPagar + valor;
            }
            // Initialization runs synchronously here on the caller's thread, before the worker is
            // started.
            TestarTefInicializado(_tef);
        }
        /// <summary>
        /// Prints the pending transactions using the receiving flag from the last Crt or CartDigi,
        /// then stores the non-fiscal counter.
        /// </summary>
        public void Imprimir()
        {
            if (!_tef.RespostasPendentes.Any())
                return;
            _tef.ImprimirTransacoesPendentes(_isRecebimentoPdv);
            SetarGnfCcd();
        }
        public void ImprimirNotaManual()
        {
            if (!_tef.RespostasPendentes.Any())
                return;
            // Prints the pending transactions on the fiscal path with false as the flag, then
            // stores the counter in the same way as Imprimir.
            _tef.ImprimirTransacoesPendentesFiscal(false);
            SetarGnfCcd();
        }
        private void SetarGnfCcd()
        {
            // The counter is stored only when the document panel and its pre-document both exist;
            // the operating mode itself must already be set.
            var preDocumentoFiscal = _modoFuncionamento.SeletorDireito.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal;
            preDocumentoFiscal?.SetarGnfCcd(_modoFuncionamento.EmissorService.RetornarContadorGeralNaoFiscal());
        }
        #endregion
        public void DesassinarEventos()
        {
            // Disposing and nulling make a repeated call harmless for the subscriptions, and
            // removing a handler that is not attached has no effect.
            _subscriptions?.Dispose();
            _subscriptions = null;
            _bwInicial.DoWork -= BwInicialOnDoWork;
            _bwInicial.RunWorkerCompleted -= BwOnRunWorkerCompleted;
            _bwAdm.DoWork -= BwAdmOnDoWork;
            _bwAdm.RunWorkerCompleted -= BwOnRunWorkerCompleted;
            _bwCrt.DoWork -= BwCrtOnDoWork;
            _bwCrt.RunWorkerCompleted -= BwOnRunWorkerCompleted;
            _bwCartDigi.DoWork -= BwCartDigiOnDoWork;
            _bwCartDigi.RunWorkerCompleted -= BwOnRunWorkerCompleted;
        }
    }
}
