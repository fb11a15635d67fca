/*
 * Drives one ECF fiscal printer for the point of sale through a single IEcfFactory driver held in
 * _ecf. A background worker picks the driver from the saved brand and model configuration, opens
 * communication, loads counters, tax rates, payment species, report and totalizer lists, and then
 * reports printer state through the EmissorService base events. Sales follow Abrir, Vender,
 * Totalizar, EfetuarPagamento and Finalizar in that order, and the same sequence emits coupons for
 * pre-sales, open tables and fuel dispensings. Driver events around Redução Z, Leitura X, closed
 * reports and credit/debit receipts are forwarded to the PAF and Bloco X services. TEF events
 * subscribed in the constructor let the card flow open, print and close linked receipts on the
 * printer.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Exceptions;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Properties;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using Otus.Modulo.PontoDeVendas.Enums;
using Aliquota = Otus.Modulo.PontoDeVendas.ViewModels.Aliquota;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class EcfService : EmissorService, IEcfService
    {
        #region Dependencies

        private readonly ISessaoService _sessaoService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly IEventPublisher _eventPublisher;
        private readonly IPafEcfService _pafEcfService;
        private readonly IEnvioPafEcfService _envioPafEcfService;
        private readonly IWService _service;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<PromocaoScanntech> _promocaoScanntechRepositoryRead;
        private readonly IRepositoryWrite<Movimentacao> _movimentacaoRepositoryWrite;
        private readonly IRepositoryBaseWrite<PreDocumentoFiscal> _preDocumentoFiscalRepositoryWrite;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<PreDocumentoFiscal> _preDocumentoFiscalRepositoryRead;

        #endregion

        #region Fields

        /// <summary>
        /// Runs driver creation and loading (BkwOnDoWork) off the calling thread. Its two handlers
        /// are attached in InicializarEmissor and detached after a successful run, so a later run
        /// never has them attached twice.
        /// </summary>
        private readonly BackgroundWorker _backgroundWorkerInicializacao = new BackgroundWorker();

        /// <summary>
        /// Printer driver shared by the sale, report, counter and event members. It stays null
        /// until InstanciarEcf assigns it inside the worker, and most members read it without a
        /// null check, so they need initialisation to have run first.
        /// </summary>
        private IEcfFactory _ecf = null;
        /// <summary>
        /// Subscriptions to the events of the most recently published Tef instance. The
        /// subscriptions are replaced as a whole each time a Tef is published.
        /// </summary>
        private CompositeDisposable _subscriptions;
        /// <summary>
        /// AES crypto used to read and update the first-run marker stored in the ECF section of the
        /// client configuration.
        /// </summary>
        private readonly ICrypto _aesCrypto;
        /// <summary>
        /// Dispensings handed in by SetarAbastecimentosReducaoZ. They are emitted as coupons around
        /// the Redução Z and the field is then set to null, so the same set is not emitted twice.
        /// </summary>
        private IEnumerable<IAbastecimento> _abastecimentosReducaoZ;
        /// <summary>
        /// Report lines for dispenser nozzles without communication, set by
        /// SetarBicosSemComunicacaoReducaoZ. The lines are printed at most once, after which the
        /// field is nulled.
        /// </summary>
        private IEnumerable<string> _linhasBicoSemComunicacao;
        /// <summary>
        /// Report kind most recently opened by AbrirRelatorioGerencial. The after-close driver
        /// handler reads it so the saved report record names the report that was actually printed.
        /// </summary>
        private RelatoriosGerenciais _relatorioGerencialEmImpressao;
        /// <summary>
        /// Number of lines fed when TEF asks to advance a report or a receipt.
        /// </summary>
        protected const int NumeroDeLinhasAAvancar = 5;
        /// <summary>
        /// Values written to the Resultado of TEF event arguments to report success (1) or failure
        /// (0) of a printer command back to the TEF flow.
        /// </summary>
        protected const int ResultadoOk = 1;
        protected const int ResultadoErro = 0;
        /// <summary>
        /// Cash-withdrawal value repositories used only when cancelling a closed coupon, to adjust
        /// the stored value by the cash that coupon had received.
        /// </summary>
        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;

        #endregion

        /// <summary>
        /// Stores the dependencies, installs the log and crypto factories, subscribes to
        /// document-unlock and TEF events, and starts printer initialisation as its last step. The
        /// service is therefore not ready when construction returns; callers rely on Carregado, for
        /// example through AguardarEcfCarregado.
        /// </summary>
        public EcfService(ISessaoService sessaoService, IConfiguracaoClientService configuracaoClientService,
            IArquivoAuxiliarService arquivoAuxiliarService, IEventPublisher eventPublisher,
            IPafEcfService pafEcfService, IEnvioPafEcfService envioPafEcfService, IWService service,
            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
            IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
            IRepositoryRead<Pessoa> pessoaRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<PreDocumentoFiscal> preDocumentoFiscalRepositoryRead,
            IShipayService shipayService,
            IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead,
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
            ITefService tefService) : base(service, shipayService, tefService)
        {
            // Installs the trace-source log factory before anything logs, since the worker and the
            // error paths call LoggerFactory.CreateLog.
            LoggerFactory.SetCurrent(new MelriRa.Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

            _sessaoService = sessaoService;
            _configuracaoClientService = configuracaoClientService;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _eventPublisher = eventPublisher;
            _pafEcfService = pafEcfService;
            _envioPafEcfService = envioPafEcfService;
            _service = service;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _preDocumentoFiscalRepositoryWrite = preDocumentoFiscalRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _preDocumentoFiscalRepositoryRead = preDocumentoFiscalRepositoryRead;
            _promocaoScanntechRepositoryRead = promocaoScanntechRepositoryRead;
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;

            // The crypto factory must be set before CryptoFactory.Create, which builds the AES
            // instance stored for the first-run marker.
            CryptoFactory.SetCurrent(new MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography.AESCryptoFactory());
            _aesCrypto = CryptoFactory.Create();

            // When a fiscal document is unlocked elsewhere, the printer state is checked again.
            // The check runs only after loading has finished, because VerificarEcf reads _ecf.
            eventPublisher.GetEvent<DocumentoFiscalDesbloqueado>().Subscribe(args =>
            {
                if (Carregado)
                {
                    VerificarEcf();
                }
            });
            // Each Tef instance published on the event bus gets a fresh set of printer handlers
            // bound to it.
            eventPublisher.GetEvent<Tef>(tef =>
            {
                // The previous subscriptions are disposed first, so an older Tef instance no
                // longer drives the printer after a new one arrives.
                _subscriptions?.Dispose();
                _subscriptions = new CompositeDisposable
                {
                    tef.WhenInfoEcfEvent.Subscribe(tefInfoEcfEventArgs =>
                    {
                        // Only Loja information requests are answered here. Other kinds leave
                        // Retorno unchanged.
                        if (tefInfoEcfEventArgs.InfoEcf != TefTipo.InfoEcf.Loja)
                            return;

                        // Maps the open document to a one-letter reply: closed gives "L",
                        // management report gives "G", credit/debit receipt gives "C", and a sale
                        // depends on its sub-state below. Any other document gives "O".
                        switch (_ecf.VerificarDocumentoAberto())
                        {
                            case EcfTipo.Documento.Fechado:
                                tefInfoEcfEventArgs.Retorno = "L";
                                break;
                            case EcfTipo.Documento.RelatorioGerencial:
                                tefInfoEcfEventArgs.Retorno = "G";
                                break;
                            case EcfTipo.Documento.CreditoDebito:
                                tefInfoEcfEventArgs.Retorno = "C";
                                break;
                            case EcfTipo.Documento.Venda:
                                // Inside a sale, a totalised coupon (unpaid or partly paid) gives
                                // "V", a coupon still taking items gives "P", and a closed one
                                // gives "L". Any other state gives "O".
                                switch (_ecf.VerificarEstadoDocumentoAberto())
                                {
                                    case EcfTipo.EstadoDocumento.TotalizadoNaoPago:
                                    case EcfTipo.EstadoDocumento.TotalizadoParcialPago:
                                        tefInfoEcfEventArgs.Retorno = "V";
                                        break;
                                    case EcfTipo.EstadoDocumento.VendaIniciada:
                                        tefInfoEcfEventArgs.Retorno = "P";
                                        break;
                                    case EcfTipo.EstadoDocumento.Fechado:
                                        tefInfoEcfEventArgs.Retorno = "L";
                                        break;
                                    default:
                                        tefInfoEcfEventArgs.Retorno = "O";
                                        break;
                                }

                                break;
                            default:
                                tefInfoEcfEventArgs.Retorno = "O";
                                break;
                        }
                    }),
                    tef.WhenComandarEcfAbrirVinculadoEvent.Subscribe(tefComandarEcfAbrirVinculadoEventArgs =>
                    {
                        // Opens the linked receipt for the value and species index that TEF
                        // supplies. Any exception becomes ResultadoErro instead of reaching the
                        // TEF code.
                        try
                        {
                            AbrirComprovanteCreditoDebito(tefComandarEcfAbrirVinculadoEventArgs.Valor,
                                tefComandarEcfAbrirVinculadoEventArgs.IndiceEspeciePagamentoEcf);

                            tefComandarEcfAbrirVinculadoEventArgs.Resultado = ResultadoOk;
                        }
                        catch (Exception)
                        {
                            tefComandarEcfAbrirVinculadoEventArgs.Resultado = ResultadoErro;
                        }
                    }),
                    tef.WhenComandarEcfImprimirViaEvent.Subscribe(tefComandarEcfImprimirViaEventArgs =>
                    {
                        try
                        {
                            // Gerencial prints the lines as a management report, and CreditoDebito
                            // prints them inside the open linked receipt. Any other kind prints
                            // nothing but still reports ResultadoOk.
                            switch (tefComandarEcfImprimirViaEventArgs.Tipo)
                            {
                                case TefTipo.RelatorioEcf.Gerencial:
                                    ImprimirRelatorioGerencial(tefComandarEcfImprimirViaEventArgs.ImagemComprovante);
                                    break;
                                case TefTipo.RelatorioEcf.CreditoDebito:
                                    ImprimirComprovanteCreditoDebito(
                                        tefComandarEcfImprimirViaEventArgs.ImagemComprovante);
                                    break;
                            }

                            tefComandarEcfImprimirViaEventArgs.Resultado = ResultadoOk;
                        }
                        catch (Exception)
                        {
                            tefComandarEcfImprimirViaEventArgs.Resultado = ResultadoErro;
                        }
                    }),
                    tef.WhenComandarEcfEvent.Subscribe(tefComandarEcfEventArgs =>
                    {
                        Action acao;
                        // The open document is read once, before the action is chosen, so the
                        // advance-lines and cancel branches both act on the document that was open
                        // at that moment.
                        var documentoAberto = _ecf.VerificarDocumentoAberto();

                        switch (tefComandarEcfEventArgs.Operacao)
                        {
                            case TefTipo.OperacaoEcf.RelatorioGerencial:
                                acao = () =>
                                {
                                    try
                                    {
                                        // Errors while opening the card report are shown to the
                                        // user here, so the outer try sees no exception and
                                        // Resultado stays ResultadoOk.
                                        AbrirRelatorioGerencial(Enums.RelatoriosGerenciais.Cartao);
                                    }
                                    catch (Exception exception)
                                    {
                                        exception.ShowLastException();
                                    }
                                };
                                break;
                            case TefTipo.OperacaoEcf.FecharRelatorioGerencial:
                                acao = () => FecharRelatorioGerencial();
                                break;
                            case TefTipo.OperacaoEcf.AvancarLinhasRelatorioGerencial:
                                // Advancing lines feeds paper in the credit/debit receipt when one
                                // is open, and in the management report otherwise. Either way it
                                // feeds NumeroDeLinhasAAvancar (5) lines.
                                acao = documentoAberto == EcfTipo.Documento.CreditoDebito
                                    ? () => AvancarLinhasComprovanteCreditoDebito(NumeroDeLinhasAAvancar)
                                    : () => AvancarLinhasRelatorioGerencial(NumeroDeLinhasAAvancar);
                                break;
                            case TefTipo.OperacaoEcf.FecharComprovanteCreditoDebito:
                                acao = () => FecharComprovanteCreditoDebito();
                                break;
                            // Cancel closes whichever of the two TEF documents is open. For any
                            // other state it does nothing and still reports success.
                            case TefTipo.OperacaoEcf.CancelarDocumento:
                                switch (documentoAberto)
                                {
                                    case EcfTipo.Documento.CreditoDebito:
                                        acao = () => FecharComprovanteCreditoDebito();
                                        break;
                                    case EcfTipo.Documento.RelatorioGerencial:
                                        acao = () => FecharRelatorioGerencial();
                                        break;
                                    default:
                                        acao = () => { };
                                        break;
                                }

                                break;
                            default:
                                acao = () => { };
                                break;
                        }

                        // All actions run through this one try, so any printer failure maps to
                        // ResultadoErro the same way.
                        try
                        {
                            acao.Invoke();

                            tefComandarEcfEventArgs.Resultado = ResultadoOk;
                        }
                        catch (Exception)
                        {
                            tefComandarEcfEventArgs.Resultado = ResultadoErro;
                        }
                    }),
                    tef.WhenComandarEcfPagamentoEvent.Subscribe(tefComandarEcfPagamentoEventArgs =>
                        tefComandarEcfPagamentoEventArgs.Resultado = ResultadoOk),
                    tef.WhenComandarEcfSubtotalizaEvent.Subscribe(tefComandarEcfSubtotalizaEventArgs =>
                        tefComandarEcfSubtotalizaEventArgs.Resultado = ResultadoOk)
                };
            });

            // Starts the asynchronous load. Its result arrives later through
            // BkwOnRunWorkerCompleted.
            InicializarEmissor();
        }

        /// <summary>
        /// Serial number of the current driver, or null while no driver has been created yet.
        /// </summary>
        public string NumeroFabricacao => _ecf?.NumeroFabricacao;

        /// <summary>
        /// Builds a new list on each read. Rates of 0% are dropped. Tax kinds ISSQN, FIN, RET, BCR,
        /// CB1, BDD and IPI are labelled "ISS" and every other kind "ICMS". For example, a rate of
        /// kind T at 18 becomes ("ICMS", 18), while a rate at 0 is left out.
        /// </summary>
        public IEnumerable<Aliquota> Aliquotas => new List<Aliquota>(_ecf.Aliquotas.Where(x => x.Percentual > 0)
            .Select(x =>
            {
                switch (x.Tipo)
                {
                    case Tributacao.ISSQN:
                    case Tributacao.FIN:
                    case Tributacao.RET:
                    case Tributacao.BCR:
                    case Tributacao.CB1:
                    case Tributacao.BDD:
                    case Tributacao.IPI:
                        return new Aliquota("ISS", x.Percentual);
                    default:
                        return new Aliquota("ICMS", x.Percentual);
                }
            }));

        /// <summary>
        /// Wraps each printer payment species in a new view model on every read, copying only its
        /// description and whether it allows a linked receipt.
        /// </summary>
        public IEnumerable<ViewModels.Especie> Especies => new List<ViewModels.Especie>(_ecf.EspeciesPagamento.Select(x =>
            ViewModels.Especie.Criar().ComDescricao(x.Descricao).ComPermiteVinculado(x.PermiteVinculado)));

        public IEnumerable<RelatorioGerencial> RelatoriosGerenciais => new List<RelatorioGerencial>(_ecf
            .RelatoriosGerenciais.Select(x => RelatorioGerencial.Criar().ComDescricao(x.Descricao)));

        public IEnumerable<TotalizadorNaoFiscal> TotalizadoresNaoFiscais => new List<TotalizadorNaoFiscal>(_ecf
            .TotalizadoresNaoFiscais.Select(x => TotalizadorNaoFiscal.Criar().ComDescricao(x.Descricao)));

        /// <summary>
        /// Attaches the worker handlers, shows the loader and starts the worker. On a retry after a
        /// failed load, the handlers are still attached from the previous run, so they are removed
        /// first; this keeps each handler attached once.
        /// </summary>
        public void InicializarEmissor()
        {
            if (!Carregado && _ecf != null)
            {
                _backgroundWorkerInicializacao.DoWork -= BkwOnDoWork;
                _backgroundWorkerInicializacao.RunWorkerCompleted -= BkwOnRunWorkerCompleted;
            }

            _backgroundWorkerInicializacao.DoWork += BkwOnDoWork;
            _backgroundWorkerInicializacao.RunWorkerCompleted += BkwOnRunWorkerCompleted;
            LoaderProcessoService.MostrarLoader("Lendo dados do ECF");

            // If a run is already in progress, no second run starts, but the loader shown above
            // stays up until that run completes.
            if (!_backgroundWorkerInicializacao.IsBusy)
                _backgroundWorkerInicializacao.RunWorkerAsync();
        }

        /// <summary>
        /// Ends a load attempt. Errors either end in an error event or lead to another attempt. On
        /// success, initialisation is finished and the handlers are detached.
        /// </summary>
        private void BkwOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            LoaderProcessoService.EsconderLoader();
            var exception = runWorkerCompletedEventArgs.Error;
            if (exception != null)
            {
                // A grand-total or serial-number mismatch with the auxiliary file is shown and
                // raises an error event. It then also continues into the retry question below.
                if (exception is EcfGrandeTotalInvalidoException ||
                    exception is EcfNumeroFabricacaoInvalidoException)
                {
                    exception.ShowLastException();
                    base.OnEmissorEmErroEvent(null);
                }

                // Without an ECF configuration there is nothing to retry. The message goes out
                // with the error event, and the handlers stay attached for the next call.
                if (exception is SemConfiguracaoEcfException)
                {
                    base.OnEmissorEmErroEvent(exception.Message);
                    return;
                }

                // The user may retry. InicializarEmissor then starts a new run after detaching the
                // still-attached handlers.
                if (exception.ShowLastException("Deseja tentar novamente?", true))
                {
                    InicializarEmissor();
                    return;
                }

                base.OnEmissorEmErroEvent(null);
                return;
            }

            // Only a successful load reaches this point. The loaded event and the state check run
            // before the handlers are detached.
            FinalizarInicializacao();

            _backgroundWorkerInicializacao.DoWork -= BkwOnDoWork;
            _backgroundWorkerInicializacao.RunWorkerCompleted -= BkwOnRunWorkerCompleted;
        }

        /// <summary>
        /// Raises the loaded event before VerificarEcf, so listeners see the service as loaded
        /// before the state event arrives. It then saves the printer identification (R01) record
        /// from the values loaded in Iniciar.
        /// </summary>
        private void FinalizarInicializacao()
        {
            base.OnEmissorCarregadoEvent();
            VerificarEcf();
            _pafEcfService.SalvarRegistroR01(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Marca.RetornarDescricao(),
                _ecf.Modelo, _ecf.NumeroUsuario, _ecf.VersaoSoftwareBasico, _ecf.DataHoraSoftwareBasico,
                _ecf.NumeroEcf);
        }

        /// <summary>
        /// Checks printer state in a fixed order and raises only the first condition found. Printer
        /// off, open lid and paper out raise error events. Pending Z, Z already emitted today and a
        /// closed fiscal day raise warnings. An open sale raises the document-open event, and
        /// otherwise the printer is reported ready. For example, with paper out and a pending Z,
        /// only "Fim papel" is raised.
        /// </summary>
        private void VerificarEcf()
        {
            if (!this._ecf.VerificarEcfLigado())
            {
                base.OnEmissorEmErroEvent("Ecf desligado");
                return;
            }

            if (this._ecf.VerificarTampaAberta())
            {
                base.OnEmissorEmErroEvent("Tampa aberta");
                return;
            }

            if (this._ecf.VerificarFimPapel())
            {
                base.OnEmissorEmErroEvent("Fim papel");
                return;
            }

            if (this._ecf.VerificarReducaoZPendente())
            {
                base.OnEmissorAvisoEvent("Redução Z pendente");
                return;
            }

            if (this._ecf.VerificarReducaoZEmitidaHoje())
            {
                base.OnEmissorAvisoEvent("Redução Z emitida hoje");
                return;
            }

            if (!this.VerificarJornadaFiscalAberta())
            {
                base.OnEmissorAvisoEvent("Jornada fiscal fechada");
                return;
            }

            if (this._ecf.VerificarDocumentoAberto() == EcfTipo.Documento.Venda)
            {
                base.OnDocumentoFiscalAbertoEvent();
                return;
            }

            base.OnEmissorProntoEvent();
        }

        /// <summary>
        /// Runs on the worker thread. Any exception from driver creation or loading reaches
        /// BkwOnRunWorkerCompleted as Error.
        /// </summary>
        private void BkwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            InstanciarEcf();

            Iniciar();
        }

        /// <summary>
        /// Loads the driver in a set order. Communication is ended first to drop any earlier
        /// connection, and a failure there is only logged. The driver is configured before
        /// communication opens, and the serial number is loaded before the enabling check. Leftover
        /// documents are closed before the lists are read.
        /// </summary>
        private void Iniciar()
        {
            try
            {
                _ecf.TerminarComunicacao();
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError("-> TerminarComunicacao", exception);
            }

            _ecf.Configurar();
            _ecf.IniciarComunicacao();
            _ecf.CarregarNumeroFabricacao();
            // Throws when the serial number is not enabled for this point of sale, which stops the
            // load before anything else is read.
            VerificarEcfHabilitada();
            _ecf.CarregarPermissaoDescontoIss();
            // Closes a leftover report, credit/debit receipt or non-fiscal receipt. An open sale
            // is left as it is, and VerificarEcf later reports it.
            TestarDocumentoAberto();
            _ecf.CarregarTipo();
            _ecf.CarregarMarca();
            _ecf.CarregarModelo();
            _ecf.CarregarNumeroEcf();
            _ecf.CarregarNumeroUsuario();
            _ecf.CarregarDadosSoftwareBasico();
            _ecf.CarregarAliquotas();
            _ecf.CarregarEspeciesPagamento();

            _ecf.CarregarRelatoriosGerenciais();
            _ecf.CarregarTotalizadoresNaoFiscais();
            try
            {
                // Missing or unreadable last-Z data does not stop the load; the failure is only
                // logged.
                _ecf.CarregarDadosUltimaReducaoZ();
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError("-> CarregarDadosUltimaReducaoZ", exception);
            }

            // On the first run, the serial number and grand total are written to the auxiliary
            // file. The write flags are then turned off, so the two comparisons that follow only
            // check the file and do not rewrite it.
            VerificarArquivoAuxiliar();
            _ecf.PodeEscreverNumeroFabricacaoArquivoAuxiliar = false;
            _ecf.PodeEscreverGrandeTotalArquivoAuxiliar = false;
            _ecf.CompararGrandeTotalArquivoAuxiliar();
            _ecf.CompararNumeroFabricacaoArquivoAuxiliar();
        }

        /// <summary>
        /// Closes or cancels whichever non-sale document the printer reports as open. A sale, or no
        /// document, leaves the printer untouched.
        /// </summary>
        private void TestarDocumentoAberto()
        {
            EcfTipo.Documento documento = _ecf.VerificarDocumentoAberto();
            if (documento == EcfTipo.Documento.RelatorioGerencial)
            {
                FecharRelatorioGerencial();
            }

            if (documento == EcfTipo.Documento.CreditoDebito)
            {
                _ecf.FecharComprovanteCreditoDebito();
            }

            if (documento == EcfTipo.Documento.ComprovanteNaoFiscal)
            {
                _ecf.CancelarComprovanteNaoFiscal();
            }
        }

        /// <summary>
        /// Does nothing without an ECF configuration or when the stored marker says the first run
        /// has already happened. Otherwise it writes the serial number and grand total to the
        /// auxiliary file, marks the configuration as past its first run, and saves it, so later
        /// starts only compare.
        /// </summary>
        private void VerificarArquivoAuxiliar()
        {
            ConfiguracaoClient configuracaoClient = _configuracaoClientService.ObterConfiguracao();
            if (configuracaoClient?.Ecf == null)
            {
                return;
            }

            if (!configuracaoClient.Ecf.VerificarPrimeiraExecucao(_aesCrypto))
            {
                return;
            }

            _ecf.EscreverNumeroFabricacaoArquivoAuxiliar();
            _ecf.EscreverGrandeTotalArquivoAuxiliar();
            configuracaoClient.SetarEcf(configuracaoClient.Ecf.ComExecucaoUm(_aesCrypto));
            _configuracaoClientService.Salvar(configuracaoClient);
        }

        /// <summary>
        /// Picks the driver for the configured brand. A brand that parses to a defined value is
        /// used directly. Otherwise each non-zero brand is tried in enum order, and the first whose
        /// DLLs are installed is kept and saved as the configured brand. Throws when no
        /// configuration exists or no brand has its DLLs.
        /// </summary>
        private void InstanciarEcf()
        {
            LoggerFactory.CreateLog().LogInfo("InstanciarEcf");

            // Detaches every driver event from the previous driver, so a reload does not leave the
            // old instance calling these handlers.
            if (_ecf != null)
            {
                LoggerFactory.CreateLog().LogInfo($"{_ecf.Marca} - {_ecf.Modelo} - {_ecf.NumeroFabricacao}");
                _ecf.DepoisCarregarDadosReducaoZEvent -= EcfOnDepoisCarregarDadosReducaoZEvent;
                _ecf.AntesEmitirReducaoZEvent -= EcfOnAntesEmitirReducaoZEvent;
                _ecf.DepoisEmitirReducaoZEvent -= EcfOnDepoisEmitirReducaoZEvent;
                _ecf.DepoisFecharRelatorioGerencialEvent -= EcfOnDepoisFecharRelatorioGerencialEvent;
                _ecf.DepoisFecharComprovanteCreditoDebitoEvent -= EcfOnDepoisFecharComprovanteCreditoDebitoEvent;
                _ecf.DepoisEmitirLeituraXEvent -= EcfOnDepoisEmitirLeituraXEvent;
                _ecf.DepoisAbrirJornadaFiscalEvent -= EcfOnDepoisAbrirJornadaFiscalEvent;
            }

            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();
            if (configuracaoClient.Ecf == null)
            {
                // SemConfiguracao is set before throwing, so the flag is already true when the
                // completed handler receives SemConfiguracaoEcfException.
                SemConfiguracao = true;
                throw new SemConfiguracaoEcfException();
            }

            SemConfiguracao = false;
            // A saved brand that parses is used even if its DLLs are missing. An empty or unknown
            // brand text, or NaoDefinido, falls through to the probing loop below.
            if (Enum.TryParse(configuracaoClient.Ecf.Marca, out MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf marca) &&
                marca != MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.NaoDefinido)
            {
                _ecf = RetornarEcf(marca);
                return;
            }

            foreach (var mf in Enum.GetValues(typeof(MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf)).Cast<MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf>()
                .Where(m => (int)m != 0))
            {
                _ecf = RetornarEcf(mf);
                if (_ecf == null || !_ecf.DllsInstaladas)
                    continue;

                // The brand found by probing is saved, so the next start takes the direct branch
                // above.
                configuracaoClient.SetarEcf(configuracaoClient.Ecf.ComMarca(mf.ToString()));
                _configuracaoClientService.Salvar(configuracaoClient);
                return;
            }

            throw new Exception("Configuração inválida para o ECF. Dll do ECF não localizada.");
        }

        /// <summary>
        /// Uses the model saved in the configuration when there is one. If that text does not
        /// parse, the model stays at the enum's default value. With no saved model, the model is
        /// discovered by contacting the printer.
        /// </summary>
        private IEcfFactory RetornarEcf(MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf marca)
        {
            MelriRa.Infrastructure.Crosscutting.Enum.ModeloEcf modeloEcf;
            var codigoModeloEcf = _configuracaoClientService.ObterConfiguracao().Ecf.Modelo;
            if (string.IsNullOrEmpty(codigoModeloEcf))
            {
                modeloEcf = RetornarModelo(marca);
            }
            else
            {
                Enum.TryParse(codigoModeloEcf, out modeloEcf);
            }

            return RetornarEcfPelaMarcaEModelo(marca, modeloEcf);
        }

        /// <summary>
        /// Discovers the model by creating a driver with NaoDefinido and reading the serial number,
        /// then closing communication. It looks the serial up in the session's point-of-sale ECF
        /// list and saves the model found there. Returns NaoDefinido when the DLLs are missing, the
        /// serial is empty, the serial is not listed, or any step throws; a throw is only logged.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Enum.ModeloEcf RetornarModelo(
            MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf marca)
        {
            LoggerFactory.CreateLog().LogInfo("RetornarModelo");

            var ecfFactory = RetornarEcfPelaMarcaEModelo(marca, MelriRa.Infrastructure.Crosscutting.Enum.ModeloEcf.NaoDefinido);
            MelriRa.Infrastructure.Crosscutting.Enum.ModeloEcf modeloRetorno = MelriRa.Infrastructure.Crosscutting.Enum.ModeloEcf.NaoDefinido;
            if (ecfFactory != null && ecfFactory.DllsInstaladas)
            {
                try
                {
                    ecfFactory.IniciarComunicacao();
                    ecfFactory.CarregarNumeroFabricacao();
                    var numeroFabricacao = ecfFactory.NumeroFabricacao;
                    LoggerFactory.CreateLog().LogInfo($"ECF iniciado: {numeroFabricacao}");
                    try
                    {
                        // A failure to close the probe connection is ignored, so it cannot hide
                        // the serial number already read.
                        ecfFactory.TerminarComunicacao();
                    }
                    catch
                    {
                        // ignore
                    }

                    if (!string.IsNullOrEmpty(numeroFabricacao))
                    {
                        var ecf = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.PontoDeVenda.Ecfs
                            .FirstOrDefault(x => x.NumeroFabricacao == numeroFabricacao);
                        if (ecf == null)
                            return modeloRetorno;

                        var configuracaoClient = _configuracaoClientService.ObterConfiguracao();
                        configuracaoClient.SetarEcf(configuracaoClient.Ecf.ComModelo(ecf.Modelo.ToString()));
                        _configuracaoClientService.Salvar(configuracaoClient);

                        modeloRetorno = ecf.Modelo;
                    }
                }
                catch (Exception exception)
                {
                    LoggerFactory.CreateLog().LogError("-> RetornarModelo", exception);
                }
            }

            return modeloRetorno;
        }

        /// <summary>
        /// Creates the driver for the brand, passing the model only to the three brands whose
        /// constructors take it. An unknown brand yields null. The driver then gets the configured
        /// port, the application name and an MD5 text in the form "MD-5:" plus the
        /// authenticated-files hash. Its files go to a "Fiscal" folder under the application base
        /// directory, so a base of C:\App\ gives C:\App\Fiscal. The driver saves Z data and has
        /// every driver event hooked to this service.
        /// </summary>
        private IEcfFactory RetornarEcfPelaMarcaEModelo(
            MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf marca,
            MelriRa.Infrastructure.Crosscutting.Enum.ModeloEcf modeloEcf)
        {
            IEcfFactory ecfFactory = null;
            switch (marca)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.Bematech:
                    ecfFactory = new EcfFactory<Bematech>(modeloEcf);
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.Sweda:
                    ecfFactory = new EcfFactory<Sweda>();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.Daruma:
                    ecfFactory = new EcfFactory<Daruma>();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.Elgin:
                    ecfFactory = new EcfFactory<Elgin>();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.Epson:
                    ecfFactory = new EcfFactory<Epson>(modeloEcf);
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.MarcaEcf.Zpm:
                    ecfFactory = new EcfFactory<Zpm>(modeloEcf);
                    break;
            }

            if (ecfFactory == null)
            {
                return null;
            }

            ecfFactory.Porta = _configuracaoClientService.ObterConfiguracao().Ecf.Porta;
            ecfFactory.IdAplicativo = _arquivoAuxiliarService.NomeAplicativo;
            ecfFactory.Md5 = string.Format("MD-5:{0}", _arquivoAuxiliarService.Md5ArquivosAutenticados);
            ecfFactory.CaminhoArquivos = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");
            ecfFactory.ChavePrivada = Hash.RetornarChavePrivadaInformacaoDecifrada();
            ecfFactory.SalvarDadosReducaoZ = true;
            ecfFactory.DepoisCarregarDadosReducaoZEvent += EcfOnDepoisCarregarDadosReducaoZEvent;
            ecfFactory.AntesEmitirReducaoZEvent += EcfOnAntesEmitirReducaoZEvent;
            ecfFactory.DepoisEmitirReducaoZEvent += EcfOnDepoisEmitirReducaoZEvent;
            ecfFactory.DepoisFecharRelatorioGerencialEvent += EcfOnDepoisFecharRelatorioGerencialEvent;
            ecfFactory.DepoisFecharComprovanteCreditoDebitoEvent += EcfOnDepoisFecharComprovanteCreditoDebitoEvent;
            ecfFactory.DepoisEmitirLeituraXEvent += EcfOnDepoisEmitirLeituraXEvent;
            ecfFactory.DepoisAbrirJornadaFiscalEvent += EcfOnDepoisAbrirJornadaFiscalEvent;

            return ecfFactory;
        }

        /// <summary>
        /// Throws when no ECF of the logged-in company's point of sale has the current serial
        /// number. An empty list also throws, since All is then true.
        /// </summary>
        private void VerificarEcfHabilitada()
        {
            if (DadosSistema.EmpresaLogada.PontoDeVenda.Ecfs.All(a => a.NumeroFabricacao != _ecf.NumeroFabricacao))
            {
                throw new Exception($"ECF não consta no arquivo de habilitação. Número de série {_ecf.NumeroFabricacao}");
            }
        }

        /// <summary>
        /// After a linked receipt closes, saves its record with the current COO, GNF and CCD
        /// counters and the closing time carried by the event.
        /// </summary>
        private void EcfOnDepoisFecharComprovanteCreditoDebitoEvent(object sender,
            DataHoraEventArgs dataHoraEventArgs)
        {
            _pafEcfService.SalvarComprovanteDebitoCredito(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo,
                _ecf.NumeroUsuario, _ecf.Coo, _ecf.Gnf, _ecf.Ccd,
                _ecf.Marca.RetornarDescricao(), dataHoraEventArgs.Valor, _ecf.DataMovimento);
        }

        /// <summary>
        /// Only Z data recovered from the printer (EcfDadosRecuperadosReducaoZ) is handed to the
        /// Bloco X service here. Data from a newly emitted Z is handled in
        /// EcfOnDepoisEmitirReducaoZEvent.
        /// </summary>
        private void EcfOnDepoisCarregarDadosReducaoZEvent(object sender, EcfDepoisCarregarDadosReducaoZEventArgs ecfDepoisCarregarDadosReducaoZEventArgs)
        {
            if (ecfDepoisCarregarDadosReducaoZEventArgs.DadosReducaoZ is EcfDadosRecuperadosReducaoZ)
                _envioPafEcfService.SalvarReducaoZ(ecfDepoisCarregarDadosReducaoZEventArgs.DadosReducaoZ);
        }

        /// <summary>
        /// Runs the end-of-day steps before a Z. When the Z closes an earlier pending day, they are
        /// skipped. Otherwise fuel and restaurant steps run first, then pre-sales that expire at
        /// the close of the movement day are emitted as coupons. The server call is awaited by
        /// blocking on Result.
        /// </summary>
        private void EcfOnAntesEmitirReducaoZEvent(object sender, EcfAntesEmitirReducaoZEventArgs ecfAntesEmitirReducaoZEventArgs)
        {
            if (ecfAntesEmitirReducaoZEventArgs.ReducaoZPendente)
                return;

            VerificarProcessosPostoAntesReducaoZ();
            VerificarProcessosRestauranteAntesReducaoZ();
            var prevendas = _service
                .Canal<IPreVendaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                    service => service.ObterPrevendasExpiradasNoFechamentoDoDia(_ecf.DataMovimento)).Result.ToListEmptyWhenNull();
            EmitirCupomDasPrevendas(prevendas);
        }

        /// <summary>
        /// Only for restaurant or hotel companies: emits coupons for tables open too long, then
        /// prints the report of tables still open.
        /// </summary>
        private void VerificarProcessosRestauranteAntesReducaoZ()
        {
            if (!DadosSistema.IsRestauranteOuHotel)
                return;

            VerificarMesasContasAbertasExpiradas();
            ImprimirRelatorioGerencialMesasContasAbertas(ObterMesasContasAbertas());
        }

        /// <summary>
        /// Fetches the open tables from the server, blocking on Result. A null result becomes an
        /// empty list.
        /// </summary>
        private IEnumerable<MesaContaAbertaDto> ObterMesasContasAbertas()
        {
            return _service
                .Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaAbertaDto>>>(
                    service => service.ObterMesasContasAbertas()).Result.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Proceeds only when the server check for the movement date returns true. Tables qualify
        /// when their opening time plus one day is at or before the end of the movement day
        /// (ToFinalDia). With movement day 10, a table opened on day 9 at 20:00 qualifies (day 10
        /// at 20:00), while one opened on day 10 at 08:00 does not.
        /// </summary>
        private void VerificarMesasContasAbertasExpiradas()
        {
            if (!_service
                .Canal<IPessoaModuleService, bool>(x => x.VerificarUltimaEcfReducaoZEmpresa(RetornarDataMovimento())))
                return;

            var dataMovimento = RetornarDataMovimento();
            var numerosMesaContaAberta = ObterMesasContasAbertas()
                .Where(x => x.DataHoraAbertura.AddDays(1) <= dataMovimento.ToFinalDia())
                .Select(x => x.NumeroMesaConta)
                .ToListEmptyWhenNull();

            if (!numerosMesaContaAberta.Any())
                return;

            EmitirCupomMesasContasAbertas(numerosMesaContaAberta);
        }

        /// <summary>
        /// Emits one coupon per table number. Items are requested with the current CCF and serial
        /// number, and a faulted request skips that table. Each item is built, sold and, if marked
        /// cancelled, cancelled on the printer. The coupon is paid in cash for the printer
        /// subtotal, and the result is saved as a pre-document.
        /// </summary>
        private void EmitirCupomMesasContasAbertas(IEnumerable<long> numerosMesaContaAberta)
        {
            var empresa = _pessoaRepositoryRead.GetById(new MongoDB.Bson.ObjectId(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id));

            foreach (var numeroMesaContaAberta in numerosMesaContaAberta)
            {
                var itensMesaConta = _service
                    .Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(x =>
                        x.ObterItensParaDocumentoFiscal(RetornarContadorCupomFiscal(), this.NumeroFabricacao, numeroMesaContaAberta));

                if (itensMesaConta.IsFaulted)
                    continue;

                var itensMesaContaDtos = itensMesaConta.Result.ToListEmptyWhenNull();

                Abrir();
                var itensDocumentoFiscalComMesaContaReferencia = new List<ItemDocumentoFiscal>();

                // Products for all items are read in one batch by ObjectId. ObjectId.Parse throws
                // on a reference that is not a valid id.
                var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.AggregateInSync(itensMesaContaDtos.Select(s => MongoDB.Bson.ObjectId.Parse(s.ProdutoServicoEmpresaReferencia))).ToListEmptyWhenNull();
                
                foreach (var item in itensMesaContaDtos)
                {
                    // Matches each item to its product by id text. An item with no match passes
                    // null to the product factory.
                    var produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id.ToString().Equals(item.ProdutoServicoEmpresaReferencia));
                    var itemDocumentoFiscalBase = ProdutoServicoLocalFactory.Init()
                        .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                        .Criar();

                    VendedorLocal garcom = null;
                    if (!string.IsNullOrEmpty(item.GarcomReferencia))
                    {
                        garcom = VendedorLocal.Criar().ComPessoa(_pessoaRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(item.GarcomReferencia)));
                    }

                    ItemDocumentoFiscal itemDocumentoFiscal;
                    // A service takes the item quantity directly. A product instead gets stock
                    // from ObterEstoqueVenda for that quantity before it becomes a document item.
                    if (itemDocumentoFiscalBase.Is<ServicoLocal>())
                    {
                        itemDocumentoFiscalBase.SetarQuantidade(item.Quantidade);

                        itemDocumentoFiscal =
                            ItemDocumentoFiscalFactory.Init()
                                .ComProdutoServicoLocal(itemDocumentoFiscalBase)
                                .Criar()
                                .ComVendedor(garcom)
                                .ComItemMesaContaReferencia(item.Id)
                                .ComItensMesaContaReferencia(item.ItensAgrupados.ToListEmptyWhenNull())
                                .ComDepartamentoReferencia(item.DepartamentoReferencia);
                    }
                    else
                    {
                        itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init()
                            .ComProdutoServicoLocal(itemDocumentoFiscalBase)
                            .Criar()
                            .To<ItemDocumentoFiscalProduto>()
                            .ComEstoque(itemDocumentoFiscalBase.To<ProdutoLocal>()
                                .ObterEstoqueVenda(item.Quantidade))
                            .ComVendedor(garcom)
                            .ComItemMesaContaReferencia(item.Id)
                            .ComItensMesaContaReferencia(item.ItensAgrupados.ToListEmptyWhenNull())
                            .ComDepartamentoReferencia(item.DepartamentoReferencia);
                    }

                    // The item is added before selling, so it stays in the pre-document even when
                    // Vender throws below.
                    itensDocumentoFiscalComMesaContaReferencia.Add(itemDocumentoFiscal);

                    // An item failure is shown and the loop continues with the next item, leaving
                    // the coupon open.
                    try
                    {
                        Vender(itemDocumentoFiscal);
                        if (item.Cancelado)
                        {
                            CancelarItem(itemDocumentoFiscal.NumeroItem);
                            itemDocumentoFiscal.Cancelar();
                        }
                    }
                    catch (Exception exception)
                    {
                        exception.ShowLastException();
                    }
                }

                // When every item is cancelled, the whole coupon is cancelled and a cancelled
                // pre-document is recorded. An empty item list also counts as all cancelled, which
                // keeps the First call below from ever seeing an empty list.
                if (itensMesaContaDtos.All(x => x.Cancelado))
                {
                    _ecf.CancelarCupomFiscal();

                    PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite,
                            _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, this, 
                            _sessaoService, itensDocumentoFiscalComMesaContaReferencia, empresa).Cancelar(Tipo, null);
                    continue;
                }

                // The payment is the printer subtotal read before Totalizar, in cash.
                var totalPagamento = DinheiroViewModel.Criar();
                totalPagamento.SomarValor(_ecf.Subtotal);
                // The first item supplies the CER, COO, table number and ECF sequence printed in
                // the table message.
                var promocionSuperCupons = itensMesaContaDtos.First();

                var mensagensPromocionais =
                    new[]
                    {
                        MesaContaMensagemPromocional.Criar()
                            .ComCer(promocionSuperCupons.Cer)
                            .ComCoo(promocionSuperCupons.Coo)
                            .ComNumeroMesaConta(promocionSuperCupons.NumeroMesaConta)
                            .ComNumeroSequencialEcf(promocionSuperCupons.NumeroSequencialEcf),
                        TributoMensagemPromocional.Criar()
                            .ComItensDocumentoFiscal(itensDocumentoFiscalComMesaContaReferencia)
                    };

                // A failure to totalise is shown, and payment is still attempted.
                try
                {
                    Totalizar(Desconto.Criar());
                }
                catch (Exception exception)
                {
                    exception.ShowLastException();
                }

                EfetuarPagamento(totalPagamento);
                // Messages print in ascending Indice order, whatever their order in the array.
                Finalizar(mensagensPromocionais.OrderBy(x => x.Indice));

                var preDocumentoFiscal = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite,
                    _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, this, _sessaoService, itensDocumentoFiscalComMesaContaReferencia, empresa);
                // The single cash payment goes into payment slot 0 of the pre-document, and the
                // message text becomes its observation.
                preDocumentoFiscal.SetarPagamentos(0, totalPagamento);
                preDocumentoFiscal.SetarObservacao(string.Join(Environment.NewLine,
                    mensagensPromocionais.Select(x => x.TextoFormatado)));

                preDocumentoFiscal.Efetivar(Tipo);
            }

        }

        /// <summary>
        /// Emits one coupon per pre-sale. The consumer is identified, items are sold with their
        /// discount or surcharge, and cancelled items are cancelled. A pre-sale whose items are all
        /// cancelled cancels the coupon and records it as cancelled. Otherwise the coupon is
        /// totalised, paid and finished, a pre-document is saved, and Cancelar is then called with
        /// a closed-document state and the pre-document's user.
        /// </summary>
        public override void EmitirCupomDasPrevendas(IEnumerable<MovimentacaoDto> movimentacoes)
        {
            var empresa = _pessoaRepositoryRead.GetById(new MongoDB.Bson.ObjectId(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id));

            foreach (var movimentacao in movimentacoes)
            {
                var consumidor = ConsumidorLocal.Criar().ComPessoa(movimentacao.Pessoa);
                // The consumer is identified before the coupon opens, since Abrir comes right
                // after.
                IdentificarConsumidor(consumidor);

                Abrir();
                var itensDocumentoFiscal = new List<ItemDocumentoFiscal>();
                foreach (var item in movimentacao.Itens)
                {
                    var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(item.ProdutoServicoEmpresaReferencia));
                    var itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init()
                        .ComProdutoServicoLocal(ProdutoServicoLocalFactory.Init()
                            .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                            .ComItemDto(item)
                            .Criar())
                        .ComEstoque(item.Estoque)
                        .Criar()
                        .ComNumeroItem(itensDocumentoFiscal.Count + 1);

                    itensDocumentoFiscal.Add(itemDocumentoFiscal);

                    try
                    {
                        Vender(itemDocumentoFiscal);
                        // Discount takes precedence over surcharge. An item with a discount of 2
                        // and other expenses of 1 gets only the 2 discount on the printer and in
                        // the document.
                        if (item.TotalDesconto > 0)
                        {
                            AplicarDesconto(itemDocumentoFiscal, item.TotalDesconto);
                            itemDocumentoFiscal.ComDesconto(item.TotalDesconto);
                        }
                        else if (item.TotalOutrasDespesas > 0)
                        {
                            AplicarAcrescimo(itemDocumentoFiscal, item.TotalOutrasDespesas);
                            itemDocumentoFiscal.ComAcrescimo(item.TotalOutrasDespesas);
                        }

                        if (item.Cancelado)
                        {
                            CancelarItem(itemDocumentoFiscal.NumeroItem);
                            itemDocumentoFiscal.Cancelar();
                        }

                    }
                    catch (Exception exception)
                    {
                        exception.ShowLastException();
                    }
                }

                // When every item is cancelled, the coupon is cancelled on the printer and a
                // cancelled pre-document linked to the movement is saved.
                if (movimentacao.Itens.All(x => x.Cancelado))
                {
                    _ecf.CancelarCupomFiscal();

                    var preDocumentoFiscalCancelado = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite,
                                 _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, this, _sessaoService, itensDocumentoFiscal, empresa);
                    preDocumentoFiscalCancelado.SetarMovimentacaoReferenciada(movimentacao);
                    preDocumentoFiscalCancelado.Cancelar(Tipo, null);
                    
                    continue;
                }

                // The recorded payment uses the movement total. The printer payment below uses the
                // sum of the items' TotalLiquido instead.
                var totalPagamento = DinheiroViewModel.Criar();
                totalPagamento.SomarValor(movimentacao.Total);
                var mensagensPromocionais =
                    new[]
                    {
                        PreVendaMensagemPromocional.Criar().ComNumero(movimentacao.Numero),
                        TributoMensagemPromocional.Criar().ComItensDocumentoFiscal(itensDocumentoFiscal)
                    };

                try
                {
                    Totalizar(Desconto.Criar());
                }
                catch (Exception exception)
                {
                    exception.ShowLastException();
                }

                EfetuarPagamento(DinheiroViewModel.Criar().ComValor(itensDocumentoFiscal.Sum(x => x.TotalLiquido)));
                Finalizar(mensagensPromocionais.OrderBy(x => x.Indice));

                var preDocumentoFiscal = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite,
                    _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, this, _sessaoService, itensDocumentoFiscal, empresa, consumidor);
                preDocumentoFiscal.SetarMovimentacaoReferenciada(movimentacao);
                preDocumentoFiscal.SetarPagamentos(0, totalPagamento);
                preDocumentoFiscal.SetarObservacao(string.Join(Environment.NewLine,
                    mensagensPromocionais.Select(x => x.TextoFormatado)));
                preDocumentoFiscal.Efetivar(Tipo);

                // Cancelar reads the printer's COO and CCF at this moment, cancels through the
                // driver, and, because the state is DocumentoFiscalFechado, also runs
                // CancelarCupomFiscal for that CCF.
                Cancelar(DocumentoFiscalFechado.Criar(), new AutorizacaoPafEcf(preDocumentoFiscal.NomeUsuario));
            }
        }

        /// <summary>
        /// Only for fuel stations. When the server check for the movement date returns true,
        /// pending dispensings are emitted. The no-communication alert and the meter-totals report
        /// are then printed in that order.
        /// </summary>
        private void VerificarProcessosPostoAntesReducaoZ()
        {
            if (!DadosSistema.IsPostoCombustivel)
                return;

            var temUltimaReducaoZEvidenciada = _service.Canal<IPessoaModuleService, bool>(x => x.VerificarUltimaEcfReducaoZEmpresa(_ecf.DataMovimento));
            if (temUltimaReducaoZEvidenciada)
                EmitirCupomFiscalAbastecimentosPendentes();

            ImprimirRelatorioGerencialAlertaSemComunicacao();
            ImprimirRelatorioGerencialEncerrantes();
        }

        /// <summary>
        /// Prints the no-communication alert and then clears it. Once it has printed before the Z,
        /// the after-Z call finds null, which becomes an empty list, and returns.
        /// </summary>
        private void ImprimirRelatorioGerencialAlertaSemComunicacao()
        {
            if (!_linhasBicoSemComunicacao.ToListEmptyWhenNull().Any())
                return;

            ImprimirRelatorioGerencial(_linhasBicoSemComunicacao.ToListEmptyWhenNull(),
                Enums.RelatoriosGerenciais.SemComunicacao);
            _linhasBicoSemComunicacao = null;
        }

        /// <summary>
        /// Emits the stored dispensings and nulls the field, so a later call does not emit them
        /// again.
        /// </summary>
        private void EmitirCupomFiscalAbastecimentosPendentes()
        {
            EmitirDocumentoFiscalAbastecimentos(_abastecimentosReducaoZ.ToArray());
            _abastecimentosReducaoZ = null;
        }

        /// <summary>
        /// Asks the server to mark dispensings as verified for the Z.
        /// </summary>
        private void AtualizarAbastecimentosVerificadosReducaoZ()
        {
            _service.Canal<IPostoCombustivelModuleService>(x => x.AtualizarAbastecimentosVerificadoReducaoZ());
        }

        /// <summary>
        /// Asks whether pending dispensings should be invoiced before the shift closes. Yes runs
        /// voltarAction and then emits the dispensings. No runs verificarPendenciasAction instead.
        /// </summary>
        public override void EmitirDocumentoFiscalAbastecimentosFechamentoTurno(Action voltarAction, Action verificarPendenciasAction, IAbastecimento[] abastecimentosPendentes)
        {
            //Abastecimentos Pendentes, pergunta se deseja voltar e emitir os cupom fiscais antes de fechar o turno
            if ("Faturar os abastecimentos pendentes antes de efetuar o fechamento do turno?".ShowSimNao())
            {
                voltarAction?.Invoke();

                //Emitir cupom fiscal
                EmitirDocumentoFiscalAbastecimentos(abastecimentosPendentes);
            }
            else
            {
                verificarPendenciasAction?.Invoke();
            }
        }

        /// <summary>
        /// Emits one coupon per dispensing, each with one fuel item. The item is sold, and a
        /// removal request is published for its dispensing. The pre-document is saved before
        /// payment. The coupon is paid in cash and finished with the item's promo message plus the
        /// tax message. The server then records the COO, emission time and serial number, and the
        /// pre-document is made effective. A failure logs, re-checks the printer and rethrows,
        /// which stops the remaining dispensings.
        /// </summary>
        public override void EmitirDocumentoFiscalAbastecimentos(params IAbastecimento[] abastecimentosPendentes)
        {
            var empresa = _pessoaRepositoryRead.GetById(new MongoDB.Bson.ObjectId(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id));

            foreach (var abastecimento in abastecimentosPendentes.ToListEmptyWhenNull())
            {
                LoggerFactory.CreateLog().LogInfo(string.Format("Abastecimento: {0} - Bico: {1} - Valor: {2:c2}",
                    abastecimento.Id, abastecimento.NumeroDoBicoNoSoftware, abastecimento.ValorTotal));

                try
                {
                    Abrir();

                    var preDocumentoFiscal = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite,
                        _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, this, _sessaoService, empresa: empresa);
                    var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(abastecimento.IdProduto));
                    var itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init()
                        .ComProdutoServicoLocal(ProdutoServicoLocalFactory.Init()
                            .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                            .Criar())
                        .ComAbastecimento(abastecimento)
                        .Criar();

                    var itensDocumentoFiscal = new List<ItemDocumentoFiscal> { itemDocumentoFiscal };

                    foreach (var item in itensDocumentoFiscal)
                    {
                        Vender(item);

                        // Publishing the removal right after each sale takes the dispensing out of
                        // pending lists even if a later step of this coupon fails.
                        _eventPublisher.Publish(new RemoverAbastecimentosRequest(new List<IAbastecimento>
                        {
                            item.To<ItemDocumentoFiscalCombustivel>().Abastecimento
                        }));
                    }

                    preDocumentoFiscal.AdicionarItens(itensDocumentoFiscal);
                    // The pre-document is saved with its items before totalising and payment, so a
                    // failure after this point leaves a saved record.
                    preDocumentoFiscal.Salvar();

                    Totalizar(Desconto.Criar());
                    var pagamento = DinheiroViewModel.Criar()
                        .ComValor(itensDocumentoFiscal.Sum(x => x.TotalLiquido));
                    EfetuarPagamento(pagamento);

                    preDocumentoFiscal.SetarPagamentos(0, pagamento);

                    var mensagensPromocionais = itensDocumentoFiscal.Select(item => item.To<ItemDocumentoFiscalCombustivel>().ObterMensagemPromocionalComCupomAutomatico()).ToList();

                    mensagensPromocionais.Add(TributoMensagemPromocional.Criar().ComItensDocumentoFiscal(itensDocumentoFiscal));

                    Finalizar(mensagensPromocionais.OrderBy(x => x.Indice));

                    preDocumentoFiscal.SetarObservacao(string.Join(Environment.NewLine,
                        mensagensPromocionais.Select(x => x.TextoFormatado)));

                    _service.Canal<IPostoCombustivelModuleService>(x =>
                        x.AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico(abastecimento.Id,
                            RetornarContadorOrdemOperacao(), RetornarDataEmissao(), RetornarNumeroFabricacao()));
                    preDocumentoFiscal.Efetivar(Tipo);
                }
                catch (Exception exception)
                {
                    LoggerFactory.CreateLog().LogInfo("EmitirDocumentoFiscalAbastecimentos", exception);
                    VerificarEcf();
                    throw;
                }
            }
        }

        /// <summary>
        /// Emits one complete coupon from the given items. The items are materialised once, so
        /// selling and the payment sum see the same list. A null surcharge/discount becomes an
        /// empty discount. The coupon always gets a single cash payment equal to the items'
        /// TotalLiquido sum.
        /// </summary>
        public override void EmitirDocumentoFiscal(IEnumerable<ItemDocumentoFiscal> itens,
            ConsumidorLocal consumidor = null, AcrescimoDesconto acrescimoDesconto = null,
            params IMensagemPromocional[] mensagensPromocionais)
        {
            var itensDocumentoFiscal = itens.ToList();

            IdentificarConsumidor(consumidor);
            try
            {
                Abrir();

                foreach (var itemDocumentoFiscal in itensDocumentoFiscal)
                {
                    Vender(itemDocumentoFiscal);
                }

                Totalizar(acrescimoDesconto ?? Desconto.Criar());
                EfetuarPagamento(DinheiroViewModel.Criar()
                    .ComValor(itensDocumentoFiscal.Sum(x => x.TotalLiquido)));

                Finalizar(mensagensPromocionais.OrderBy(x => x.Indice));
            }
            catch (Exception)
            {
                // On failure the state is re-checked and then an error event is raised, so the
                // error is the last state listeners receive before the exception is rethrown.
                VerificarEcf();
                OnEmissorEmErroEvent(null);
                throw;
            }
        }

        /// <summary>
        /// Only for fuel stations: opens the new fiscal day, prints meter totals and the pending
        /// alert, and emits the stored dispensings, in that order.
        /// </summary>
        private void VerificarProcessosPostoDepoisReducaoZ()
        {
            if (!DadosSistema.IsPostoCombustivel)
                return;

            AbrirJornadaFiscalAposReducaoZ();
            ImprimirRelatorioGerencialEncerrantes();
            ImprimirRelatorioGerencialAlertaSemComunicacao();
            EmitirCupomFiscalAbastecimentosPendentes();
        }

        /// <summary>
        /// Only for restaurant or hotel companies: opens the new fiscal day, prints the open-tables
        /// report, and emits coupons for tables open since before yesterday.
        /// </summary>
        private void VerificarProcessosRestauranteDepoisReducaoZ()
        {
            if (!DadosSistema.IsRestauranteOuHotel)
                return;

            AbrirJornadaFiscalAposReducaoZ();
            ImprimirRelatorioGerencialMesasContasAbertas(ObterMesasContasAbertas());
            EmitirCupomMesasContasAbertasAberturaDia();
        }

        /// <summary>
        /// Uses the machine date, not the printer date. Tables qualify when their opening plus one
        /// day is at or before the end of yesterday. On day 10, a table opened on day 8 at 15:00
        /// qualifies (day 9 at 15:00), while one opened on day 9 at 10:00 does not.
        /// </summary>
        private void EmitirCupomMesasContasAbertasAberturaDia()
        {
            var numerosMesaContaAberta = ObterMesasContasAbertas()
                .Where(x => x.DataHoraAbertura.AddDays(1) <= DateTime.Today.AddDays(-1).ToFinalDia())
                .Select(x => x.NumeroMesaConta)
                .ToListEmptyWhenNull();

            if (!numerosMesaContaAberta.Any())
                return;

            EmitirCupomMesasContasAbertas(numerosMesaContaAberta.ToListEmptyWhenNull());
        }

        /// <summary>
        /// Runs after a Z is emitted. It saves the Z, waits, generates the PAF file for the Z's
        /// movement day and, for a Z that closed a pending day, runs the next-day opening steps.
        /// Monthly files and transmissions follow, and then the Bloco X data. The printer state is
        /// checked before and, in finally, after everything.
        /// </summary>
        private void EcfOnDepoisEmitirReducaoZEvent(object sender,
            EcfDepoisEmitirReducaoZEventArgs ecfDepoisEmitirReducaoZEventArgs)
        {
            VerificarEcf();

            try
            {
                // Reports the fiscal day as closed before any further step runs.
                OnAlterouEstadoJornadaFiscalEvent(false);

                var dadosReducaoZ = ecfDepoisEmitirReducaoZEventArgs.DadosReducaoZ;

                OnEmissorAvisoEvent("Salvando dados da redução Z. Aguarde...");
                _pafEcfService.SalvarReducaoZ(dadosReducaoZ);

                // Da um tempo para processar o save da redução Z
                for (var i = 0; i < 5000; i++)
                {
                    // Waits roughly five seconds or more, with 5000 steps of a 1 ms sleep each,
                    // while pumping UI events so the window stays responsive. The wait stops early
                    // if the dispatcher is shutting down.
                    if (Dispatcher.CurrentDispatcher.HasShutdownStarted || Dispatcher.CurrentDispatcher.HasShutdownFinished)
                        break;

                    Thread.Sleep(1);
                    DispatcherHelper.DoEvents();
                }

                OnEmissorAvisoEvent("Gerando arquivo do PAF ECF. Aguarde...");
                _pafEcfService.GerarArquivoRegistrosPafEcf(dadosReducaoZ.DataMovimento, dadosReducaoZ.DataMovimento, null, false);

                // When the Z closed a pending earlier day, the opening steps of the new day run
                // here. Pre-sales expiring at the day's opening use the printer's current date and
                // time, and the fiscal day is opened first when it is still closed.
                if (ecfDepoisEmitirReducaoZEventArgs.ReducaoZPendente)
                {
                    VerificarProcessosPostoDepoisReducaoZ();
                    VerificarProcessosRestauranteDepoisReducaoZ();
                    var prevendas = _service
                        .Canal<IPreVendaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                            service => service.ObterPrevendasExpiradasNaAberturaDia(_ecf.DataHora)).Result.ToListEmptyWhenNull();

                    if (prevendas.Any())
                    {
                        if (!VerificarJornadaFiscalAberta())
                        {
                            AbrirJornadaFiscalAposReducaoZ();
                        }

                        EmitirCupomDasPrevendas(prevendas);
                    }
                }

                if (DadosSistema.IsPostoCombustivel) AtualizarAbastecimentosVerificadosReducaoZ();

                if (ecfDepoisEmitirReducaoZEventArgs.PrimeiraReducaoMes && DadosSistema.PodeGerarArquivosBinarios)
                {
                    // Arquivo referente ao mês da Redução Z
                    var dataRelatorio = dadosReducaoZ.DataHora.AddMonths(-1);
                    var dataInicial = new DateTime(dataRelatorio.Year, dataRelatorio.Month, 1);
                    var dataFinal = new DateTime(dataInicial.Year, dataInicial.Month,
                        DateTime.DaysInMonth(dataInicial.Year, dataInicial.Month));

                    // Each file is generated and announced separately, so a failure on the first
                    // does not stop the second.
                    GerarArquivoBinario(() => GerarArquivoBinarioMemoriaFiscal(new EcfArquivoBinarioMemoriaFiscalData
                    { DataInicial = dataInicial, DataFinal = dataFinal }));
                    GerarArquivoBinario(() => GerarArquivoBinarioMemoriaFitaDetalhe(new EcfArquivoBinarioMemoriaFitaDetalheData
                    { DataInicial = dataInicial, DataFinal = dataFinal }));
                }

                // On the first Z of the month, and only for a state whose rule requires it, the
                // pending PAF register transmission is checked.
                if (ecfDepoisEmitirReducaoZEventArgs.PrimeiraReducaoMes && DadosSistema.UFEmpresaLogada.DeveTransmitirArquivoRegistrosPafEcfRequisitoLXI())
                {
                    _pafEcfService.VerificarTransmissaoRegistrosPafEcf();
                }

                OnEmissorAvisoEvent("Gerando arquivos do Bloco X. Aguarde...");
                // The Bloco X Z data is saved after every Z.
                _envioPafEcfService.SalvarReducaoZ(dadosReducaoZ);

                // For companies that are not restaurants, stock is saved and everything is
                // transmitted only when the current time is after midnight of January 1 and before
                // midnight starting January 21, that is, during the first twenty days of January.
                if (DadosSistema.EmpresaLogada.RamoAtividade is Restaurante == false)
                {
                    if (DateTime.Now > new DateTime(DateTime.Now.Year, 1, 1))
                    {
                        if (DateTime.Now < new DateTime(DateTime.Now.Year, 1, 21))
                        {
                            _envioPafEcfService.SalvarEstoque(dadosReducaoZ.DataMovimento);
                            _envioPafEcfService.TransmitirTodos();
                        }
                    }
                }
            }
            finally
            {
                // Runs even when a step above throws, so listeners always get the printer state
                // after the Z.
                VerificarEcf();
            }
        }

        /// <summary>
        /// Runs the generator and shows the returned file name in a confirmation dialog. Errors are
        /// shown and not rethrown.
        /// </summary>
        private void GerarArquivoBinario(Func<string> func)
        {
            try
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Arquivo {0} gerado com sucesso.", func.Invoke()));
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }

        /// <summary>
        /// Saves the closed report with the COO, GNF and GRG counters and the kind recorded by
        /// AbrirRelatorioGerencial. A report opened outside that method would be saved under the
        /// previously recorded kind.
        /// </summary>
        private void EcfOnDepoisFecharRelatorioGerencialEvent(object sender, DataHoraEventArgs dataHoraEventArgs)
        {
            _pafEcfService.SalvarRelatorioGerencial(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo, _ecf.NumeroUsuario,
                _ecf.Coo, _ecf.Gnf, _ecf.Grg,
                _ecf.Marca.RetornarDescricao(), dataHoraEventArgs.Valor, _relatorioGerencialEmImpressao, _ecf.DataMovimento);
        }

        /// <summary>
        /// Saves the Leitura X from the values in the event arguments, except brand and movement
        /// day, which come from the driver. Fuel stations then print the meter-totals report.
        /// </summary>
        private void EcfOnDepoisEmitirLeituraXEvent(object sender,
            EcfDepoisEmitirLeituraXEventArgs ecfDepoisEmitirLeituraXEventArgs)
        {
            _pafEcfService.SalvarLeituraX(ecfDepoisEmitirLeituraXEventArgs.NumeroFabricacao,
                ecfDepoisEmitirLeituraXEventArgs.LetraMf, ecfDepoisEmitirLeituraXEventArgs.Modelo,
                ecfDepoisEmitirLeituraXEventArgs.NumeroUsuario, ecfDepoisEmitirLeituraXEventArgs.Coo,
                _ecf.Marca.RetornarDescricao(), ecfDepoisEmitirLeituraXEventArgs.DataHora, _ecf.DataMovimento);

            if (DadosSistema.IsPostoCombustivel)
                ImprimirRelatorioGerencialEncerrantes();
        }

        /// <summary>
        /// After the fiscal day opens, pre-sales expiring at the opening of the movement day are
        /// emitted as coupons, followed by the tables open since before yesterday.
        /// </summary>
        private void EcfOnDepoisAbrirJornadaFiscalEvent(object sender,
            EcfDepoisAbrirJornadaFiscalEventArgs ecfDepoisAbrirJornadaFiscalEventArgs)
        {
            var prevendas = _service
                .Canal<IPreVendaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                    service => service.ObterPrevendasExpiradasNaAberturaDia(_ecf.DataMovimento)).Result.ToListEmptyWhenNull();
            if (prevendas.Any())
            {
                EmitirCupomDasPrevendas(prevendas);
            }
            EmitirCupomMesasContasAbertasAberturaDia();
        }

        #region IEmissor

        /// <summary>
        /// Waits for loading, then opens a coupon. If the wait ends without loading, because the
        /// application is shutting down, nothing is opened and no error is raised.
        /// </summary>
        public void Abrir()
        {
            try
            {
                if (AguardarEcfCarregado())
                    _ecf.AbrirCupomFiscal();
            }
            catch (Exception)
            {
                // On failure, a sale already totalised and unpaid or partly paid becomes
                // DocumentoFiscalAbertoException, so the caller can resume payment instead of
                // opening again. Any other failure rethrows the original exception.
                var estadoDocumento = _ecf.VerificarEstadoDocumentoAberto();
                if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.Venda)
                {
                    switch (estadoDocumento)
                    {
                        case EcfTipo.EstadoDocumento.TotalizadoNaoPago:
                        case EcfTipo.EstadoDocumento.TotalizadoParcialPago:
                            throw new DocumentoFiscalAbertoException();
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Sells one item on the open coupon. Before selling, it stores on the item the index of
        /// the printer rate whose type and percentage match exactly. An item of kind T at 18 takes
        /// the Id of the T 18 rate, while 17.5 with no such rate leaves the index unset. A failure
        /// re-checks state and rethrows.
        /// </summary>
        public void Vender(ItemDocumentoFiscal item)
        {
            var produtoServico = new EcfProdutoServico
            {
                Codigo = item.Codigo,
                Descricao = item.DescricaoCestNcm,
                Arredondar = false,
                PercentualAliquota = item.PercentualAliquota,
                PrecoUnitario = item.PrecoUnitario,
                Quantidade = item.Quantidade,
                TipoTributacao = item.Tributacao,
                UnidadeMedida = item.UnidadeMedida
            };

            var aliquotaEcf = _ecf.Aliquotas.FirstOrDefault(x => x.Tipo == item.Tributacao && x.Percentual == item.PercentualAliquota);
            if (aliquotaEcf != null)
            {
                item.ComIndiceAliquotaEcf(aliquotaEcf.Id);
            }

            try
            {
                _ecf.VenderCupomFiscal(produtoServico);
            }
            catch (Exception)
            {
                VerificarEcf();
                throw;
            }
        }

        public void AlterarPrecoUnitario(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        /// <summary>
        /// Lancamento by value on the item's number, so the item must already have been sold with
        /// that number.
        /// </summary>
        public void AplicarDesconto(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
            LancarDescontoAcrescimo(new EcfDescontoAcrescimoItem
            {
                Tipo = EcfTipo.DescontoAcrescimo.DescontoValor,
                NumeroItem = itemDocumentoFiscal.NumeroItem,
                Valor = valor
            });
        }

        /// <summary>
        /// Surcharge by value on the item's number, under the same rule as AplicarDesconto.
        /// </summary>
        public void AplicarAcrescimo(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
            LancarDescontoAcrescimo(new EcfDescontoAcrescimoItem
            {
                Tipo = EcfTipo.DescontoAcrescimo.AcrescimoValor,
                NumeroItem = itemDocumentoFiscal.NumeroItem,
                Valor = valor
            });
        }

        private void LancarDescontoAcrescimo(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            _ecf.LancarDescontoAcrescimoItemCupomFiscal(descontoAcrescimoItem);
        }

        /// <summary>
        /// A Desconto instance becomes a discount by value, and any other AcrescimoDesconto becomes
        /// a surcharge by value, with the instance's Valor passed through.
        /// </summary>
        public void Totalizar(AcrescimoDesconto acrescimoDesconto)
        {
            _ecf.TotalizarCupomFiscal(new EcfDescontoAcrescimo
            {
                Tipo = acrescimoDesconto.Is<Desconto>()
                    ? EcfTipo.DescontoAcrescimo.DescontoValor
                    : EcfTipo.DescontoAcrescimo.AcrescimoValor,
                Valor = acrescimoDesconto.Valor
            });
        }

        /// <summary>
        /// Picks the first printer species whose lower-cased description contains the lower-cased
        /// payment description with accents removed. For example, a payment described as "Cartão"
        /// becomes "cartao" and matches a species "CARTAO CREDITO". Digital wallets with no match
        /// fall back to CarteiraDigitalTefViewModel.DescricaoEcf. No match at all throws.
        /// </summary>
        public void EfetuarPagamento(ItemPagamentoViewModel itemPagamento)
        {
            var especie = _ecf.EspeciesPagamento.FirstOrDefault(x =>
                (x.Descricao.ToLower().Contains(HelperString.RemoverAcentos(itemPagamento.Descricao, false).ToLower())));
            if (especie.IsNull() && itemPagamento.Is<ICarteiraDigital>())
            {
                especie = _ecf.EspeciesPagamento.FirstOrDefault(x =>
                    (x.Descricao.ToLower()
                        .Contains(CarteiraDigitalTefViewModel.DescricaoEcf.ToLower())));
            }

            if (especie == null)
            {
                throw new Exception("Espécie de pagamento inválida");
            }

            var ecfEspeciePagamento = new EcfEspeciePagamento { Id = especie.Id, Descricao = especie.Descricao, PermiteVinculado = especie.PermiteVinculado, Indice = especie.Indice, Valor = itemPagamento.Valor };
            _ecf.EfetuarPagamentoCupomFiscal(ecfEspeciePagamento);
        }

        /// <summary>
        /// Turns each message's lines into printer lines, bold when the message implements
        /// IMensagemPromocionalNegrito. The coupon is closed, and the finished event with the new
        /// COO is raised, only while a sale is still open. Otherwise nothing is printed and no
        /// event fires.
        /// </summary>
        public void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
            var mensagensPromocionais = new List<IEcfMensagemPromocional>();

            foreach (var promocional in mensagemPromocional)
            {
                mensagensPromocionais.AddRange(promocional.Linhas.Select(linha => new EcfMensagemPromocional
                {
                    Texto = linha,
                    QuebrarLinha = true,
                    Negrito = promocional.Is<IMensagemPromocionalNegrito>()
                }));
            }

            if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.Venda)
            {
                _ecf.EncerrarCupomFiscal(mensagensPromocionais);
                OnEmissorTerminouDocumentoFiscalEvent(_ecf.Coo);
            }
        }

        public void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao)
        {
            // The COO and CCF are read before cancelling, so the event, the record lookup and the
            // dispensing report refer to the coupon being cancelled.
            var cooAtual = _ecf.Coo;
            var ccfAtual = _ecf.Ccf;

            OnDocumentoFiscalCanceladoEvent(cooAtual + "");
            _ecf.CancelarCupomFiscal();
            // Only a closed coupon has a saved record to mark as cancelled and payments to
            // reverse.
            if (estadoDocumentoFiscal is DocumentoFiscalFechado)
            {
                CancelarCupomFiscal(autorizacao, ccfAtual);
            }

            if (DadosSistema.IsPostoCombustivel)
                ImprimirCancelamentoAbastecimento(estadoDocumentoFiscal, cooAtual);
        }

        /// <summary>
        /// Builds the dispensing cancellation report. For a closed coupon, the dispensings come
        /// from the server by COO and serial number, with lines prefixed "#CC". For an open coupon,
        /// they come from the local pre-document, with both "#CF" and "#CC" lines. The report is
        /// printed only when there are lines.
        /// </summary>
        public void ImprimirCancelamentoAbastecimento(IEstadoDocumentoFiscal estadoDocumentoFiscal, int cooAtual)
        {
            var linhasRelatorioGerencial = new List<string>();

            if (estadoDocumentoFiscal is DocumentoFiscalFechado)
            {
                var abastecimentos = _service
                    .Canal<IPostoCombustivelModuleService, IEnumerable<AbastecimentoDto>>(
                        x => x.ObterAbastecimentosPorCupomFiscal(cooAtual, _ecf.NumeroFabricacao))
                    .ToListEmptyWhenNull();

                if (abastecimentos.Any())
                {
                    linhasRelatorioGerencial.Add("CANCELAMENTO DE ABASTECIMENTO");
                    // Lines are ordered by nozzle number. Nozzle 3, initial meter 1234.5, final
                    // 1250.25 and 15.75 litres give "#CC:B03 EI0001234.500 EF0001250.250 V15.750".
                    linhasRelatorioGerencial.AddRange(abastecimentos.OrderBy(x => x.NumeroDoBicoNoSoftware)
                    .Select(abastecimento => string.Format(
                        ":B{0:00} EI{1:0000000.000} EF{2:0000000.000} V{3:0.000}",
                        abastecimento.NumeroDoBicoNoSoftware, abastecimento.EncerranteInicial,
                        abastecimento.EncerranteFinal, abastecimento.Litros)).Select(mensagem => string.Format("#CC{0}", mensagem)));
                }
            }
            else
            {
                linhasRelatorioGerencial.AddRange(ObterLinhasRelatorioCancelamentoAbastecimentoCupomFiscalAberto());
            }

            if (linhasRelatorioGerencial.Any())
                ImprimirRelatorioGerencial(linhasRelatorioGerencial,
                    Enums.RelatoriosGerenciais.CancelamentoAbastecimento);
        }

        private IEnumerable<string> ObterLinhasRelatorioCancelamentoAbastecimentoCupomFiscalAberto()
        {
            // Reads the first pre-document the local repository returns, with no filter, and keeps
            // only its fuel items' dispensings, ordered by nozzle.
            var abastecimentos = _preDocumentoFiscalRepositoryRead.FindOne(new TrueSpecification<PreDocumentoFiscal>())
                .Itens.OfType<ItemDocumentoFiscalCombustivel>().OrderBy(x => x.Abastecimento.NumeroDoBicoNoSoftware)
                .Select(x => x.Abastecimento)
                .ToList();


            if (!abastecimentos.Any()) return Enumerable.Empty<string>();

            var retorno = new List<string> { "CANCELAMENTO DE ABASTECIMENTO" };
            foreach (var abastecimento in abastecimentos)
            {
                var abastecimentoCanceladoMensagem = string.Format(":B{0:00} EI{1:0000000.000} EF{2:0000000.000} V{3:0.000}",
                    abastecimento.NumeroDoBicoNoSoftware, abastecimento.EncerranteInicial,
                    abastecimento.EncerranteFinal, abastecimento.Litros);

                retorno.Add($"#CF{abastecimentoCanceladoMensagem}");
                retorno.Add($"#CC{abastecimentoCanceladoMensagem}");
            }

            return retorno;
        }

        /// <summary>
        /// Finds the saved coupon by CCF and returns when there is none. Otherwise it adjusts the
        /// stored cash-withdrawal value by the coupon's species-code-1 payments, marks the coupon
        /// cancelled with the user and authorisation, and saves it. It then reverses digital-wallet
        /// NSUs and cancels the card and wallet TEF transactions that pass the filters below.
        /// </summary>
        private void CancelarCupomFiscal(Autorizacao autorizacao, int ccf)
        {
            var documento = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorNumero(MovimentacaoSpecification.PorTipo<CupomFiscal>(), ccf)) as CupomFiscal;

            if (documento.IsNull())
                return;

            // Sums only payments whose species code is 1. A coupon without payments gives 0, and
            // AlterarValor is then skipped.
            var totalDinheiroVenda = documento.Pagamentos?.Where(w => w.EspeciePagamento.Codigo == 1).Sum(x => x.Valor) ?? 0;

            if (totalDinheiroVenda > 0)
                new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(totalDinheiroVenda, false);

            documento.SetarSituacaoCancelado(_sessaoService.Sessao.NomeUsuario, autorizacao);

            _movimentacaoRepositoryWrite.Update(documento);

            if (documento.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>().Any() ?? false)
            {
                EstornarPagamentosDigitais(documento.Pagamentos.OfType<ItemPagamentoCarteiraDigital>()
                    .SelectMany(pagamentoCarteiraDigital =>
                        pagamentoCarteiraDigital.InformacoesTransacao.Select(transacaoCarteiraDigital =>
                            transacaoCarteiraDigital.Nsu)));
            }

            if (documento.Pagamentos?.OfType<ItemPagamentoCartao>().Any() ?? false)
            {
                // Card payments are sent for TEF cancellation only when they have transactions,
                // their species code is not 27, and at least one transaction has a non-empty
                // authorisation code.
                CancelarTransacaoTef(
                    new List<InformacaoTransacao>(documento.Pagamentos.OfType<ItemPagamentoCartao>()
                        .Where(x => x.InformacoesTransacao.Any() && x.EspeciePagamento.Codigo != 27 &&
                                    !x.InformacoesTransacao.All(y => y.CodigoAutorizacaoTransacao.IsNullOrEmpty()))
                        .SelectMany(x => x.InformacoesTransacao.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))));
            }

            if (documento.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>().Any() ?? false)
            {
                // Wallet payments are sent for TEF cancellation when their species code is not 27,
                // some transaction has a non-zero authorisation code, and some transaction has an
                // NSU valid for cancellation. This happens in addition to the NSU reversal above.
                CancelarTransacaoTef(
                    new List<InformacaoTransacao>(documento.Pagamentos.OfType<ItemPagamentoCarteiraDigital>()
                        .Where(x => x.InformacoesTransacao.Any() && x.EspeciePagamento.Codigo != 27 &&
                                        (x.InformacoesTransacao.Any(y => y.CodigoAutorizacaoTransacao != 0) && 
                                        x.InformacoesTransacao.Any(y => y.IsNsuValidoCancelamentoShipay)))
                        .SelectMany(x => x.InformacoesTransacao.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))));
            }
        }

        /// <summary>
        /// Cancels only an open sale, and only then runs the base cancellation. The printer state
        /// is checked again in every case.
        /// </summary>
        public override void CancelarSeDocumentoAberto()
        {
            if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.Venda)
            {
                _ecf.CancelarCupomFiscal();
                base.CancelarSeDocumentoAberto();
            }

            VerificarEcf();
        }

        public void CancelarItem(int numeroItem)
        {
            _ecf.CancelarItemCupomFiscal(numeroItem);
        }

        /// <summary>
        /// Raises the cancel event without a COO before cancelling the coupon on the printer. Fuel
        /// stations then print the cancellation lines built from the local pre-document.
        /// </summary>
        public override void CancelarFinalizacao()
        {
            OnDocumentoFiscalCanceladoEvent(null);
            _ecf.CancelarCupomFiscal();

            if (DadosSistema.IsPostoCombustivel) ImprimirRelatorioGerencial(ObterLinhasRelatorioCancelamentoAbastecimentoCupomFiscalAberto(), Enums.RelatoriosGerenciais.CancelamentoAbastecimento);
        }

        /// <summary>
        /// Prints the cash-in receipt through EmitirComprovanteNaoFiscal. The PAF record, in cash,
        /// is saved only when printing succeeded, because a failure rethrows before this point.
        /// </summary>
        public void EmitirSuprimento(decimal valor, string observacao, string titulo)
        {
            EmitirComprovanteNaoFiscal(() => _ecf.EmitirSuprimento(valor));
            _pafEcfService.SalvarComprovanteNaoFiscal(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo, _ecf.NumeroUsuario,
                _ecf.Coo, _ecf.Gnf, _ecf.Marca.RetornarDescricao(),
                _ecf.DataHora, new List<IEcfEspeciePagamento> { new EcfEspeciePagamento { Descricao = "Dinheiro", Valor = valor } }, _ecf.DataMovimento);
        }

        /// <summary>
        /// Runs the printer action and re-checks state. On failure, any open non-fiscal receipt is
        /// cancelled before the exception is rethrown.
        /// </summary>
        private void EmitirComprovanteNaoFiscal(Action action)
        {
            try
            {
                action();
                VerificarEcf();
            }
            catch (Exception)
            {
                CancelarComprovanteNaoFiscal();
                throw;
            }
        }

        /// <summary>
        /// Cash-out counterpart of EmitirSuprimento, with the same print-then-record order.
        /// </summary>
        public void EmitirSangria(decimal valor, string observacao)
        {
            EmitirComprovanteNaoFiscal(() => _ecf.EmitirSangria(valor));
            _pafEcfService.SalvarComprovanteNaoFiscal(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo, _ecf.NumeroUsuario,
                _ecf.Coo, _ecf.Gnf, _ecf.Marca.RetornarDescricao(),
                _ecf.DataHora, new List<IEcfEspeciePagamento> { new EcfEspeciePagamento { Descricao = "Dinheiro", Valor = valor } }, _ecf.DataMovimento);
        }

        public void IdentificarConsumidor(ConsumidorLocal consumidor)
        {
            // A null consumer leaves the printer's consumer data unchanged.
            if (consumidor == null) return;
            var cliente = new EcfConsumidor
            {
                Nome = consumidor.Nome,
                Documento = consumidor.Documento,
                Endereco = consumidor.Endereco
            };
            _ecf.IdentificarConsumidor(cliente);
        }

        public long RetornarNumeroDocumento()
        {
            return _ecf.Ccf;
        }

        public void AbrirGaveta()
        {
            _ecf.AcionarGaveta();
        }

        #endregion IEmissor

        #region Recebimento

        /// <summary>
        /// Prints a receipt for a payment received on account. It needs a non-fiscal totalizer
        /// whose description contains "recebimentos"; without one it returns and prints nothing.
        /// The item carries valorQuitado and the payment carries valorRecebido, with the species
        /// matched as in EfetuarPagamento. Errors cancel an open non-fiscal receipt and are not
        /// rethrown. The consumer is always removed in finally.
        /// </summary>
        public void EmitirComprovanteNaoFiscalRecebimento(ConsumidorLocal consumidor, string especie, decimal valorRecebido, decimal valorQuitado)
        {
            IdentificarConsumidor(consumidor);
            try
            {
                var totalizadorNaoFiscalRecebimentos =
                     _ecf.TotalizadoresNaoFiscais.FirstOrDefault(x => !string.IsNullOrEmpty(x.Descricao) && x.Descricao.ToLower().Contains("recebimentos"));
                if (totalizadorNaoFiscalRecebimentos == null) return;
                _ecf.AbrirComprovanteNaoFiscal();

                _ecf.RegistrarItemComprovanteNaoFiscal(new EcfRegistrarItemComprovanteNaoFiscal
                {
                    DescontoAcrescimo = EcfTipo.DescontoAcrescimo.NaoHa,
                    ValorDescontoAcrescimo = 0,
                    Valor = valorQuitado,
                    Descricao = totalizadorNaoFiscalRecebimentos.Descricao
                });
                _ecf.TotalizarComprovanteNaoFiscal(new EcfDescontoAcrescimo
                {
                    Tipo = EcfTipo.DescontoAcrescimo.NaoHa,
                    Valor = 0
                });
                var especiePagamento = _ecf.EspeciesPagamento.FirstOrDefault(x => x.Descricao.ToLower().Contains(especie.RemoverAcentos(false).ToLower()));
                if (especiePagamento == null)
                {
                    throw new Exception("Espécie de pagamento inválida");
                }

                var pagamento = new EcfEspeciePagamento { Id = especiePagamento.Id, Descricao = especiePagamento.Descricao, Indice = especiePagamento.Indice, PermiteVinculado = especiePagamento.PermiteVinculado, Valor = valorRecebido };
                _ecf.EfetuarPagamentoComprovanteNaoFiscal(pagamento);
                _ecf.EncerrarComprovanteNaoFiscal(new List<IEcfMensagemPromocional>());
                _pafEcfService.SalvarComprovanteNaoFiscal(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo, _ecf.NumeroUsuario, _ecf.Coo, _ecf.Gnf, _ecf.Marca.RetornarDescricao(), _ecf.DataHora, new List<IEcfEspeciePagamento> { pagamento }, _ecf.DataMovimento);
            }
            catch (Exception)
            {
                if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.ComprovanteNaoFiscal)
                {
                    _ecf.CancelarComprovanteNaoFiscal();
                }
            }
            finally
            {
                _ecf.RemoverConsumidor();
            }
        }

        public void ImprimirRelatorioGerencialRecebimento(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.Recebimentos);
        }

        public void ImprimirRelatorioGerencialTicketTroca(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.TicketTroca);
        }

        #endregion Recebimento

        #region Dav

        public void ImprimirRelatorioGerencialDavEOrcamentoEDavOs(IRelatorio impresso)
        {
        }

        /// <summary>
        /// Prints one management report. Empty or null lines open nothing. Leftover documents are
        /// closed first, then the report is opened, printed and closed. On failure, a report left
        /// open is closed and the error is shown, not rethrown.
        /// </summary>
        private void ImprimirRelatorioGerencial(IEnumerable<string> linhas, RelatoriosGerenciais relatorio)
        {
            var linhasRelatorioGerencial = linhas.ToListEmptyWhenNull();

            if (!linhasRelatorioGerencial.Any()) return;

            try
            {
                TestarDocumentoAberto();
                AbrirRelatorioGerencial(relatorio);
                _ecf.ImprimirRelatorioGerencial(linhasRelatorioGerencial);
                FecharRelatorioGerencial();
            }
            catch (Exception exception)
            {
                if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.RelatorioGerencial)
                {
                    FecharRelatorioGerencial();
                }
                exception.ShowLastException();
            }
        }

        public void ImprimirRelatorioGerencialDavOrcamento(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.DavOrcamento);
        }

        public void ImprimirRelatorioGerencialDav(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.DavPedido);
        }

        public void ImprimirRelatorioGerencialDavOs(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.DavOs);
        }

        #endregion Dav

        #region ContraVale

        public override void ImprimirRelatorioGerencialContraVale()
        {
            ImprimirRelatorioGerencial(ContraVale, Enums.RelatoriosGerenciais.ContraVale);
        }

        public override void ImprimirRelatorioGerencialContraValePresente()
        {
            ImprimirRelatorioGerencial(ContraValePresente, Enums.RelatoriosGerenciais.ContraVale);
        }

        #endregion ContraVale

        #region Farmacia popular

        /// <summary>
        /// Prints the same report twice, each copy with its own error handling.
        /// </summary>
        protected override void ImprimirRelatorioGerencialFarmaciaPopular()
        {
            for (var i = 0; i < 2; i++)
            {
                ImprimirRelatorioGerencial(FarmaciaPopular, Enums.RelatoriosGerenciais.FarmaciaPopular);
            }
        }

        #endregion Farmacia popular

        #region Farmacia PBM

        /// <summary>
        /// Prints two copies under the card report.
        /// </summary>
        protected override void ImprimirRelatorioGerencialFarmaciaPbm()
        {
            for (var i = 0; i < 2; i++)
            {
                ImprimirRelatorioGerencial(FarmaciaPbm, Enums.RelatoriosGerenciais.Cartao);
            }
        }

        #endregion Farmacia PBM

        #region Terminal POS

        protected override void ImprimirRelatorioGerencialTerminalPos()
        {
            for (var i = 0; i < 2; i++)
            {
                ImprimirRelatorioGerencial(FarmaciaPbm, Enums.RelatoriosGerenciais.Cartao);
            }
        }

        #endregion Terminal POS

        #region Mesa/ContaCliente (RestauranteHotel)

        /// <summary>
        /// Prints a table conference. The server gets the next CER of the conference report
        /// (current + 1), the next COO (current + 1), the ECF number and the serial number, so its
        /// lines can refer to the report about to print. An empty answer means the table is closed.
        /// Otherwise a title is added first and a waiting line last.
        /// </summary>
        public override void ImprimirConferenciaMesaConta(long numeroMesaConta, bool mostrarPreview)
        {
            LoaderProcessoService.MostrarLoader(string.Format("Emitindo conferência de {0}", DadosSistema.TipoRestaurante));
            try
            {
                var contadorGerencial = DadosSistema.TipoMesaConta == TipoMesaContaCliente.Mesa
                    ? RetornarContadorEspecificoRelatorioGerencial(Enums.RelatoriosGerenciais.ConferenciaMesa)
                    : RetornarContadorEspecificoRelatorioGerencial(Enums.RelatoriosGerenciais.ConferenciaContaCliente);
                var limparMovimentacaoAberturaCaixa = _service.Canal<IRestauranteModuleService, Task<IEnumerable<string>>>(
                        x => x.ObterRelatorioConferenciaMesaConta(numeroMesaConta, contadorGerencial + 1,
                            this.RetornarContadorOrdemOperacao() + 1, this.RetornarNumeroSequencialEcf(), this.NumeroFabricacao))
                    .Result.ToListEmptyWhenNull();
                if (!limparMovimentacaoAberturaCaixa.Any())
                {
                    string.Format("{0} fechada", DadosSistema.TipoRestaurante).ShowConfirma();
                    return;
                }

                limparMovimentacaoAberturaCaixa.Insert(0, string.Format("CONFERENCIA DE {0}", DadosSistema.TipoRestaurante).ToUpper());
                limparMovimentacaoAberturaCaixa.Add("AGUARDE A EMISSAO DO CUPOM FISCAL");

                ImprimirRelatorioGerencialConferenciaMesaConta(limparMovimentacaoAberturaCaixa);
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Prints sold serials after the user agrees. Text entries are buffered, and any other
        /// entry flushes the buffer and prints a barcode. Entries T1, T2, B, T3 print [T1, T2],
        /// then barcode B, then [T3]. On failure, an open report is closed and the error is shown.
        /// </summary>
        public override void ImprimirRelatorioGerencialSeriaisVendidos()
        {
            try
            {
                if (SeriaisVendidos.IsNull() || !SeriaisVendidos.Any())
                    return;

                if (!"Imprimir relatório gerencial de seriais vendidos?".ShowSimNao())
                    return;

                AbrirRelatorioGerencial(Enums.RelatoriosGerenciais.SeriaisVendidos);
                var linhas = new List<string>();
                foreach (IDadoEmissor linha in SeriaisVendidos)
                {
                    if (linha.Is<TextoEmissor>())
                    {
                        linhas.Add(linha.Informacao);
                        continue;
                    }

                    _ecf.ImprimirRelatorioGerencial(linhas);
                    _ecf.ImprimirCodigoBarras(linha.Informacao);

                    linhas.Clear();
                }

                if (linhas.Any())
                {
                    _ecf.ImprimirRelatorioGerencial(linhas);
                }

                _ecf.FecharRelatorioGerencial();
            }
            catch (Exception exception)
            {
                if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.RelatorioGerencial)
                {
                    _ecf.FecharRelatorioGerencial();
                }
                exception.ShowLastException();
            }
        }

        /// <summary>
        /// Prints as many copies as the configured number of wallet-receipt copies, flushing text
        /// and printing barcodes as with sold serials. It stops at once when there is nothing to
        /// print. Each copy handles its own errors, so one failed copy does not stop the next.
        /// </summary>
        public override void ImprimirRelatorioGerencialInformacoesTransacao()
        {

            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasComprovanteCarteiraDigital.Valor; i++)
            {
                try
                {
                    if (InformacoesTransacao.IsNull() || !InformacoesTransacao.Any())
                        break;

                    AbrirRelatorioGerencial(Enums.RelatoriosGerenciais.CarteiraDigital);
                    var linhas = new List<string>();
                    foreach (IDadoEmissor linha in InformacoesTransacao)
                    {
                        if (linha.Is<TextoEmissor>())
                        {
                            linhas.Add(linha.Informacao);
                            continue;
                        }

                        _ecf.ImprimirRelatorioGerencial(linhas);
                        _ecf.ImprimirCodigoBarras(linha.Informacao);

                        linhas.Clear();
                    }

                    if (linhas.Any())
                    {
                        _ecf.ImprimirRelatorioGerencial(linhas);
                    }

                    _ecf.FecharRelatorioGerencial();
                }
                catch (Exception exception)
                {
                    if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.RelatorioGerencial)
                    {
                        _ecf.FecharRelatorioGerencial();
                    }
                    exception.ShowLastException();
                }
            }
        }

        /// <summary>
        /// Runs only when there are installment lines and printing the booklet is enabled. A
        /// blank-line entry is added to the buffer and flushes it, so text before and including the
        /// blank prints as one block. Other non-text entries flush the buffer and print a barcode.
        /// </summary>
        public override void ImprimirRelatorioGerencialParcelamento()
        {
            if (Parcelamento.IsNull() || !Parcelamento.Any() || !DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                return;

            try
            {
                AbrirRelatorioGerencial(Enums.RelatoriosGerenciais.Parcelamento);
                var linhas = new List<string>();
                foreach (IDadoEmissor linha in Parcelamento)
                {
                    if (linha.Is<TextoEmissor>())
                    {
                        linhas.Add(linha.Informacao);
                        continue;
                    }

                    if (linha.Is<LinhaEmBrancoEcfEmissor>())
                    {
                        linhas.Add(linha.Informacao);
                        _ecf.ImprimirRelatorioGerencial(linhas);
                        linhas.Clear();
                        continue;
                    }

                    _ecf.ImprimirRelatorioGerencial(linhas);
                    _ecf.ImprimirCodigoBarras(linha.Informacao);

                    linhas.Clear();
                }

                if (linhas.Any())
                {
                    _ecf.ImprimirRelatorioGerencial(linhas);
                }

                _ecf.FecharRelatorioGerencial();
            }
            catch (Exception exception)
            {
                if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.RelatorioGerencial)
                {
                    _ecf.FecharRelatorioGerencial();
                }
                exception.ShowLastException();
            }
        }

        public override void ImprimirRelatorioGerencialEncerrantes()
        {
            // The meter-totals lines come from the fuel-station server module.
            var linhasRelatorioGerencial = _service.Canal<IPostoCombustivelModuleService, IEnumerable<string>>(x => x.ObterRelatorioEncerrantes()).ToList();
            ImprimirRelatorioGerencial(linhasRelatorioGerencial, Enums.RelatoriosGerenciais.ControleEncerrante);
        }

        public void ImprimirRelatorioGerencialConferenciaMesaConta(
            IEnumerable<string> linhas)
        {
            // A tipo other than ContaCliente or Mesa prints nothing.
            switch (DadosSistema.TipoMesaConta)
            {
                case TipoMesaContaCliente.ContaCliente:
                    ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.ConferenciaContaCliente);
                    break;
                case TipoMesaContaCliente.Mesa:
                    ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.ConferenciaMesa);
                    break;
            }
        }

        /// <summary>
        /// Inserts a title naming customer accounts or tables as the first line, then prints under
        /// the matching transfer report. Other tipos print nothing.
        /// </summary>
        public void ImprimirRelatorioGerencialTransfereciasMesaConta(
            IEnumerable<string> linhas)
        {
            var linhasRelatorioGerencial = linhas.ToListEmptyWhenNull();
            string textoMesaConta = DadosSistema.TipoMesaConta == TipoMesaContaCliente.ContaCliente ? "Contas de cliente" : "Mesas";
            linhasRelatorioGerencial.Insert(0, $"Transferencia entre {textoMesaConta}".ToUpper());
            switch (DadosSistema.TipoMesaConta)
            {
                case TipoMesaContaCliente.ContaCliente:
                    ImprimirRelatorioGerencial(linhasRelatorioGerencial, Enums.RelatoriosGerenciais.TransferenciaContaCliente);
                    break;
                case TipoMesaContaCliente.Mesa:
                    ImprimirRelatorioGerencial(linhasRelatorioGerencial, Enums.RelatoriosGerenciais.TransferenciaMesa);
                    break;
            }
        }

        /// <summary>
        /// Lines come from RelatorioGerencialRestauranteService. Customer accounts and tables print
        /// under different reports, and any other tipo prints nothing.
        /// </summary>
        public void ImprimirRelatorioGerencialMesasContasAbertas(
            IEnumerable<MesaContaAbertaDto> mesasContasAbertas)
        {
            var linhasRelatorioGerencial = RelatorioGerencialRestauranteService.RetornarInformacoesRelatorioGerencialMesasContasAbertas(mesasContasAbertas);

            switch (DadosSistema.TipoMesaConta)
            {
                case TipoMesaContaCliente.ContaCliente:
                    ImprimirRelatorioGerencial(linhasRelatorioGerencial, Enums.RelatoriosGerenciais.ContaCliente);
                    break;
                case TipoMesaContaCliente.Mesa:
                    ImprimirRelatorioGerencial(linhasRelatorioGerencial, Enums.RelatoriosGerenciais.MesasAbertas);
                    break;
            }
        }


        #endregion Mesa/ContaCliente (RestauranteHotel)

        #region PosoCombustivel

        public override void ImprimirRelatorioPerdaCombustivel(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.PerdaCombustivel);
        }

        #endregion PosoCombustivel

        #region ImprimirRelatorioGerencial

        /// <summary>
        /// Selects the printer report whose description, compared without case, is a prefix of the
        /// enum's description, and the first such report wins. An enum description "Conferencia
        /// Mesa" matches a printer report "CONFERENCIA". Throws when none is registered. The report
        /// kind is recorded only after the open succeeds.
        /// </summary>
        private void AbrirRelatorioGerencial(RelatoriosGerenciais relatorio)
        {
            var descricaoRelatorioGerencial =
                relatorio.RetornarDescricao();
            var relatorioGerencial = _ecf.RelatoriosGerenciais
                .FirstOrDefault(r => !string.IsNullOrEmpty(r.Descricao) &&
                                     descricaoRelatorioGerencial.ToLower().StartsWith(r.Descricao.ToLower()));

            if (relatorioGerencial == null)
            {
                throw new Exception(string.Format("Relatório gerencial '{0}' não cadastrado!", descricaoRelatorioGerencial));
            }

            _ecf.AbrirRelatorioGerencial(relatorioGerencial.Id.ToInt());
            _relatorioGerencialEmImpressao = relatorio;
        }

        private void ImprimirRelatorioGerencial(IList<string> dados)
        {
            _ecf.ImprimirRelatorioGerencial(dados);
        }

        private void AvancarLinhasRelatorioGerencial(int numero)
        {
            _ecf.AvancarLinhasRelatorioGerencial(numero);
        }

        private void FecharRelatorioGerencial()
        {
            _ecf.FecharRelatorioGerencial();
        }

        #endregion ImprimirRelatorioGerencial

        #region AbrirComprovanteCreditoDebito

        /// <summary>
        /// Takes, from the species that allow linked receipts only, the one at the position TEF
        /// supplies, so "0" is the first such species. The receipt is opened against the current
        /// COO with one installment for the given value.
        /// </summary>
        private void AbrirComprovanteCreditoDebito(decimal valor, string indiceEspeciePagamentoEcf)
        {
            var especiePagamentoEcf =
                _ecf.EspeciesPagamento.Where(especie => especie.PermiteVinculado)
                    .ToArray()[indiceEspeciePagamentoEcf.ToInt()];

            if (especiePagamentoEcf == null)
            {
                throw new Exception("Espécie de pagamento inválida");
            }

            _ecf.AbrirComprovanteCreditoDebito(new EcfComprovanteCreditoDebito
            {
                Documento = _ecf.Coo,
                NumeroParcelas = 1,
                EspeciePagamento = new EcfEspeciePagamento
                {
                    Id = especiePagamentoEcf.Id,
                    Descricao = especiePagamentoEcf.Descricao,
                    Indice = especiePagamentoEcf.Indice,
                    PermiteVinculado = especiePagamentoEcf.PermiteVinculado,
                    Valor = valor
                }
            });
        }

        #endregion AbrirComprovanteCreditoDebito

        #region ImprimirComprovanteCreditoDebito

        private void ImprimirComprovanteCreditoDebito(IList<string> dados)
        {
            _ecf.ImprimirComprovanteCreditoDebito(dados);
        }

        private void AvancarLinhasComprovanteCreditoDebito(int numero)
        {
            _ecf.AvancarLinhasComprovanteCreditoDebito(numero);
        }

        private void FecharComprovanteCreditoDebito()
        {
            _ecf.FecharComprovanteCreditoDebito();
        }

        #endregion ImprimirComprovanteCreditoDebito

        public void EmitirReducaoZ()
        {
            _ecf.EmitirReducaoZ();
        }

        public void EmitirLeituraX()
        {
            _ecf.EmitirLeituraX();
        }

        /// <summary>
        /// Cancels only when a non-fiscal receipt is actually open, so it can run after any
        /// failure.
        /// </summary>
        private void CancelarComprovanteNaoFiscal()
        {
            if (_ecf.VerificarDocumentoAberto() == EcfTipo.Documento.ComprovanteNaoFiscal)
            {
                _ecf.CancelarComprovanteNaoFiscal();
            }
        }

        #region AguardarEcfCarregado

        /// <summary>
        /// Polls every 20 ms while pumping UI events until loading finishes or the dispatcher
        /// starts shutting down. Returns Carregado, so false means loading never finished.
        /// </summary>
        public bool AguardarEcfCarregado()
        {
            while (!Carregado)
            {
                if (Dispatcher.CurrentDispatcher.HasShutdownStarted || Dispatcher.CurrentDispatcher.HasShutdownFinished)
                    break;

                Thread.Sleep(20);
                DispatcherHelper.DoEvents();
            }

            return Carregado;
        }

        #endregion AguardarEcfCarregado

        #region IEcfService

        /// <summary>
        /// "iss" in any case registers an ISSQN rate, and any other type registers a T rate. Rates
        /// are then reloaded so Aliquotas and Vender see the new entry.
        /// </summary>
        public void CadastrarAliquota(string tipo, decimal valor)
        {
            _ecf.CadastrarAliquota(tipo.ToLower() == "iss" ? Tributacao.ISSQN : Tributacao.T, valor);
            _ecf.CarregarAliquotas();
        }

        /// <summary>
        /// Registers the species, then reloads the list so EfetuarPagamento can match the new
        /// description.
        /// </summary>
        public void CadastrarEspecie(string especie, bool permiteVinculado)
        {
            _ecf.CadastrarEspeciePagamento(permiteVinculado, especie);
            _ecf.CarregarEspeciesPagamento();
        }

        /// <summary>
        /// Registers the report, then reloads the list that AbrirRelatorioGerencial searches by
        /// prefix.
        /// </summary>
        public void CadastrarRelatorioGerencial(string descricao)
        {
            _ecf.CadastrarRelatorioGerencial(descricao);
            _ecf.CarregarRelatoriosGerenciais();
        }

        /// <summary>
        /// Registers the totalizer, then reloads the list searched for "recebimentos".
        /// </summary>
        public void CadastrarTotalizadorNaoFiscal(string descricao)
        {
            _ecf.CadastrarTotalizadorNaoFiscal(descricao, true);
            _ecf.CarregarTotalizadoresNaoFiscais();
        }

        /// <summary>
        /// "c" in any case requests a complete reading, and anything else a simplified one, always
        /// printed. The PAF record is saved after the printer call returns.
        /// </summary>
        public void EmitirLeituraMemoriaFiscal(string tipoLeitura, DateTime dataInicial, DateTime dataFinal)
        {
            var ecfEmitirLeituraMemoriaFiscalData = new EcfLeituraMemoriaFiscalData
            { DataInicial = dataInicial, DataFinal = dataFinal, Impressa = true, Completa = tipoLeitura.ToLower() == "c" };
            _ecf.EmitirLeituraMemoriaFiscal(ecfEmitirLeituraMemoriaFiscalData);
            _pafEcfService.SalvarLeituraMemoriaFiscal(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo,
                _ecf.NumeroUsuario, _ecf.Coo, _ecf.Marca.RetornarDescricao(), _ecf.DataHora, _ecf.DataMovimento);
        }

        /// <summary>
        /// Same as the date variant, but over a CRZ range.
        /// </summary>
        public void EmitirLeituraMemoriaFiscal(string tipoLeitura, int crzInicial, int crzFinal)
        {
            var ecfEmitirLeituraMemoriaFiscalCrz = new EcfLeituraMemoriaFiscalCrz
            { CrzInicial = crzInicial, CrzFinal = crzFinal, Impressa = true, Completa = tipoLeitura.ToLower() == "c" };
            _ecf.EmitirLeituraMemoriaFiscal(ecfEmitirLeituraMemoriaFiscalCrz);
            _pafEcfService.SalvarLeituraMemoriaFiscal(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo,
                _ecf.NumeroUsuario, _ecf.Coo, _ecf.Marca.RetornarDescricao(), _ecf.DataHora, _ecf.DataMovimento);
        }

        /// <summary>
        /// Covers CRZ 1 through the CRZ of the last Z data loaded by the driver, for example 1 to
        /// 245 when the last Z was number 245.
        /// </summary>
        public string GerarArquivoBinarioMemoriaFiscal()
        {
            var arquivoBinarioMemoriaFiscalCrz = new EcfArquivoMemoriaFiscalCrz
            {
                CrzInicial = 1,
                CrzFinal = _ecf.DadosReducaoZ.Crz
            };
            return this.GerarArquivoBinarioMemoriaFiscal(arquivoBinarioMemoriaFiscalCrz);
        }

        private string GerarArquivoBinarioMemoriaFiscal(IEcfArquivoMemoria arquivoMemoria)
        {
            return _ecf.GerarArquivoBinarioMemoriaFiscal(arquivoMemoria);
        }

        public string GerarArquivoMemoriaFiscal()
        {
            var arquivoMemoriaFiscalCrz = new EcfArquivoMemoriaFiscalCrz
            {
                CrzInicial = 1,
                CrzFinal = _ecf.DadosReducaoZ.Crz
            };

            return this.GerarArquivoMemoriaFiscal(arquivoMemoriaFiscalCrz);
        }

        private string GerarArquivoMemoriaFiscal(IEcfArquivoMemoria arquivoMemoria)
        {
            return _ecf.GerarArquivoMemoriaFiscal(arquivoMemoria);
        }

        public string GerarArquivoMemoriaFitaDetalhe()
        {
            return this.GerarArquivoMemoriaFitaDetalhe(new EcfArquivoMemoriaFitaDetalheTotal());
        }

        private string GerarArquivoMemoriaFitaDetalhe(IEcfArquivoMemoria arquivoMemoria)
        {
            return _ecf.GerarArquivoMemoriaFitaDetalhe(arquivoMemoria);
        }

        public string GerarArquivoBinarioMemoriaFitaDetalhe()
        {
            return this.GerarArquivoBinarioMemoriaFitaDetalhe(new EcfArquivoMemoriaFitaDetalheTotal());
        }

        private string GerarArquivoBinarioMemoriaFitaDetalhe(IEcfArquivoMemoria arquivoMemoria)
        {
            return _ecf.GerarArquivoBinarioMemoriaFitaDetalhe(arquivoMemoria);
        }

        /// <summary>
        /// Memory-tape file restricted to the given COO range.
        /// </summary>
        public string GerarArquivoAtoCotepe1704(int cooInicial, int cooFinal)
        {
            return _ecf.GerarArquivoMemoriaFitaDetalhe(new EcfArquivoMemoriaFitaDetalheCoo
            {
                CooInicial = cooInicial,
                CooFinal = cooFinal
            });
        }

        public string GerarArquivoAtoCotepe1704(DateTime dataInicial, DateTime dataFinal)
        {
            return _ecf.GerarArquivoMemoriaFitaDetalhe(new EcfArquivoMemoriaFitaDetalheData
            {
                DataInicial = dataInicial,
                DataFinal = dataFinal
            });
        }

        public string GerarArquivoEspelhoMemoriaFitaDetalhe(int cooInicial, int cooFinal)
        {
            return _ecf.GerarArquivoEspelhoMemoriaFitaDetalhe(new EcfArquivoEspelhoMemoriaFitaDetalheCoo
            {
                CooInicial = cooInicial,
                CooFinal = cooFinal
            });
        }

        public string GerarArquivoEspelhoMemoriaFitaDetalhe(DateTime dataInicial, DateTime dataFinal)
        {
            return _ecf.GerarArquivoEspelhoMemoriaFitaDetalhe(new EcfArquivoEspelhoMemoriaFitaDetalheData
            {
                DataInicial = dataInicial,
                DataFinal = dataFinal
            });
        }

        public void ImprimirRelatorioGerencialIdentificacaoPafEcf(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.IdentificacaoPafEcf);
        }

        public void ImprimirRelatorioGerencialIdentificacaoParametrosDeConfiguracao(List<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.ParametrosPafEcf);
        }

        public override bool VerificarJornadaFiscalFechada()
        {
            return !VerificarJornadaFiscalAberta();
        }

        /// <summary>
        /// Returns whether the fiscal day is open and raises the day-state event with that value. A
        /// failure is swallowed and returns false without raising the event.
        /// </summary>
        private bool VerificarJornadaFiscalAberta()
        {
            var jornadaAberta = false;
            try
            {
                jornadaAberta = _ecf.VerificarJornadaFiscalAberta();
                OnAlterouEstadoJornadaFiscalEvent(jornadaAberta);
            }
            catch (Exception)
            {
            }
            return jornadaAberta;
        }

        /// <summary>
        /// Opens the day after a Z through the driver, then re-checks state so listeners leave the
        /// Z-pending warning.
        /// </summary>
        public void AbrirJornadaFiscalAposReducaoZ()
        {
            _ecf.AbrirJornadaFiscalAposReducaoZ();
            VerificarEcf();
        }

        /// <summary>
        /// Opens the fiscal day with an opening cash value. Only a positive value saves a
        /// non-fiscal record, in cash. State is re-checked after.
        /// </summary>
        public void AbrirJornadaFiscal(decimal valor)
        {
            _ecf.AbrirJornadaFiscal(valor);
            if (valor > 0)
            {
                _pafEcfService.SalvarComprovanteNaoFiscal(_ecf.NumeroFabricacao, _ecf.LetraMf, _ecf.Modelo, _ecf.NumeroUsuario,
                _ecf.Coo, _ecf.Gnf, _ecf.Marca.RetornarDescricao(),
                _ecf.DataHora, new List<IEcfEspeciePagamento> { new EcfEspeciePagamento { Descricao = "Dinheiro", Valor = valor } }, _ecf.DataMovimento);
            }
            VerificarEcf();
        }

        public override bool VerificarReducaoZPendente()
        {
            return _ecf.VerificarReducaoZPendente();
        }

        public override bool VerificarReducaoZEmitidaHoje()
        {
            return _ecf.VerificarReducaoZEmitidaHoje();
        }

        /// <summary>
        /// The pre-document argument is ignored. Only the printer's open-document state decides the
        /// result.
        /// </summary>
        public override bool VerificarDocumentoFiscalFechado(PreDocumentoFiscal preDocumentoFiscal = null)
        {
            return _ecf.VerificarDocumentoAberto() == EcfTipo.Documento.Fechado;
        }

        public override void VerificarEstado()
        {
            VerificarEcf();
        }

        public void FinalizarDocumentoFiscal()
        {
        }

        public override string RetornarChaveAcesso()
        {
            return string.Empty;
        }

        public string RetornarXmlAutorizadoTexto()
        {
            return string.Empty;
        }

        public override void ImprimirRelatorioGerencialEstoqueFisicoCombustivel(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.EstoqueFisicoCombustivel);
        }

        /// <summary>
        /// Sends the ids with the current COO, printer time and serial number, so the server ties
        /// the dispensings to the coupon just emitted.
        /// </summary>
        public override void AtualizarStatusAbastecimentoVendidos(IEnumerable<IAbastecimento> abastecimentosVendidos)
        {
            _service.Canal<IPostoCombustivelModuleService>(x =>
                x.AtualizarStatusAbastecimentosEmitidoCupomFiscal(abastecimentosVendidos.Select(a => a.Id),
                    RetornarContadorOrdemOperacao(), RetornarDataEmissao(), RetornarNumeroFabricacao()));
        }

        public override void AtualizarImpressoComprovanteAbastecimento(IAbastecimento abastecimento)
        {
            _service.Canal<IPostoCombustivelModuleService>(x =>
                x.AtualizarImpressoComprovanteAbastecimento(abastecimento.Id));
        }

        public override void ImprimirRelatorioRetornoComunicacao(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.RetonoComunicacao);
        }

        public override void ImprimirRelatorioPerdaComunicacao(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.PerdaComunicacao);
        }

        public override void ImprimirRelatorioAfericoes(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.AfericaoBico);
        }

        public override void ImprimirRelatorioDescontinuidadeEncerrante(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.DescontinuacaoEncerrante);
        }

        public override void ImprimirRelatorioGerencialFechamentoTurno(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.Turnos);
        }

        public override void ImprimirRelatorioGerencialMesaContaCredito(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.ContaCliente);
        }

        public void SetarAbastecimentosReducaoZ(IEnumerable<IAbastecimento> abastecimentos)
        {
            _abastecimentosReducaoZ = abastecimentos;
        }

        public void SetarBicosSemComunicacaoReducaoZ(IEnumerable<string> linhas)
        {
            _linhasBicoSemComunicacao = linhas;
        }

        /// <summary>
        /// Uses the same prefix match as AbrirRelatorioGerencial and returns that report's CER
        /// counter from the printer. Throws when no report matches.
        /// </summary>
        public int RetornarContadorEspecificoRelatorioGerencial(RelatoriosGerenciais relatorio)
        {
            var descricaoRelatorioGerencial = relatorio.RetornarDescricao();

            var relatorioGerencial = _ecf.RelatoriosGerenciais
                .FirstOrDefault(r => !string.IsNullOrEmpty(r.Descricao) &&
                                     descricaoRelatorioGerencial.ToLower().StartsWith(r.Descricao.ToLower()));

            if (relatorioGerencial == null)
            {
                throw new Exception(string.Format("Relatório gerencial '{0}' não cadastrado!", descricaoRelatorioGerencial));
            }

            var cer = _ecf.RetornarCer(relatorioGerencial.Id);

            return cer;
        }

        public override int RetornarNumeroSequencialEcf()
        {
            return _ecf.NumeroEcf;
        }

        /// <summary>
        /// A printer movement day of DateTime.MinValue is treated as today. Any failure raises an
        /// error event and throws a generic exception.
        /// </summary>
        public override DateTime RetornarDataMovimento()
        {
            try
            {
                var dataMovimento =  _ecf.DataMovimento;
                return dataMovimento == DateTime.MinValue ? DateTime.Today : dataMovimento;
            }
            catch (Exception)
            {
                base.OnEmissorEmErroEvent(null);
                throw new Exception("Falha ao obter data movimento!");
            }
        }

        public override string RetornarNumeroFabricacao()
        {
            return _ecf.NumeroFabricacao;
        }

        public override string RetornarMfAdicional()
        {
            return _ecf.LetraMf;
        }

        public override string RetornarModelo()
        {
            return _ecf.Modelo;
        }

        public override string RetornarMarcaEcf()
        {
            return _ecf.Marca.RetornarDescricao();
        }

        public override int RetornarNumeroUsuario()
        {
            return _ecf.NumeroUsuario;
        }

        public override int RetornarContadorOrdemOperacao()
        {
            return _ecf.Coo;
        }

        public override int RetornarContadorCupomFiscal()
        {
            return _ecf.Ccf;
        }

        public override int RetornarContadorGeralNaoFiscal()
        {
            return _ecf.Gnf;
        }

        public override DateTime RetornarDataEmissao()
        {
            return _ecf.VerificarDataHora();
        }

        /// <summary>
        /// Document type given to every pre-document this service makes effective or cancels.
        /// </summary>
        public TipoMovimentacao Tipo => TipoMovimentacao.CupomFiscalEletronico;

        public override bool RetornarPermiteDescontoIss()
        {
            return _ecf.PermiteDescontoIss;
        }

        public void SetarUltimoCfeDto(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFeDto cFeDto)
        {
        }

        #endregion IEcfService

        #region IDataSystemService

        /// <summary>
        /// Gets Z data from the driver, saves each one, and returns lines such as "Crz: 12
        /// atualizada". ToListEmptyWhenNull enumerates the query here, so the saves happen during
        /// this call and not when the caller reads the result.
        /// </summary>
        public IEnumerable<string> AtualizarDadosReducaoZ()
        {
            var reducoesZ = _ecf.AtualizarDadosReducaoZ();

            return reducoesZ.Select(dadosReducaoZ =>
            {
                _pafEcfService.SalvarReducaoZ(dadosReducaoZ);
                return string.Format("Crz: {0} atualizada", dadosReducaoZ.Crz);
            }).ToListEmptyWhenNull();
        }

        #endregion

        /// <summary>
        /// Searches coupons on the server by free text, blocking on Result, and wraps each movement
        /// as a local document.
        /// </summary>
        public IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarCupomFiscal(string informacao)
        {
            return _service
                .Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(x =>
                    x.PesquisarCupomFiscal(informacao)).Result.Select(item =>
                        DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(item).Build())
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Fetches the given number of CupomFiscalEletronico movements from the server, blocking on
        /// Result.
        /// </summary>
        public IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarCupomFiscalQuantidadeRegistros(int quantidadeRegistros)
        {
            return _service
                .Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(x =>
                    x.PesquisarMovimentacaoPorQuantidadeRegistros(quantidadeRegistros, TipoMovimentacao.CupomFiscalEletronico))
                .Result.Select(item => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(item).Build())
                .ToListEmptyWhenNull();
        }

        public override void ImprimirRelatorioGerencialAbastecimentosPendentes(IEnumerable<string> linhas)
        {
            ImprimirRelatorioGerencial(linhas, Enums.RelatoriosGerenciais.AbastecimentoPendente);
        }

        public void LimparUltimoDocumentoEmitido()
        {

        }
    }
}
