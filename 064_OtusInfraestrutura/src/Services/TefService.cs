/*
 * Wraps one shared Tef instance so a payment-type view model can run card and digital-wallet
 * payments and cancellations. SetarEspeciePagamento must come first: it stores the view model and
 * subscribes to the Tef's observable events. It also wires the three background workers, enables
 * the manager chosen in configuration and starts initialization in the background. Crt and
 * CartDigi check that an active card administrator exists, store the subtotal and total that the
 * InfoNaoFiscal handler later reports back to the Tef, and run the transaction on a worker. Each
 * payment response is turned into a DTO and handed back to the view model. Errors are shown in
 * dialogs instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Infraestrutura.Services
{
    public class TefService : ITefService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Holds every Tef event subscription as one unit, so it can be disposed at once; it is
        /// null until AssinarEventos runs and again after DesassinarEventos.
        /// </summary>
        private CompositeDisposable _subscriptions;
        /// <summary>
        /// Written by ProcessarSubTotalETotalAPagar and returned as text when the Tef asks for
        /// InfoNaoFiscal.Subtotal.
        /// </summary>
        private decimal _subtotal;
        /// <summary>
        /// Written by ProcessarSubTotalETotalAPagar and returned as text when the Tef asks for
        /// InfoNaoFiscal.TotalAPagar.
        /// </summary>
        private decimal _totalAPagar; 
        /// <summary>
        /// Runs TestarTefInicializado off the calling thread; Inicializar drops a new request while
        /// it is busy.
        /// </summary>
        private readonly BackgroundWorker _bwInicial;
        /// <summary>
        /// Runs card transactions started by Crt.
        /// </summary>
        private readonly BackgroundWorker _bwCrt;
        /// <summary>
        /// Runs digital-wallet transactions started by CartDigi.
        /// </summary>
        private readonly BackgroundWorker _bwCartDigi;
        private readonly ConfiguracaoTef _configuracao;
        /// <summary>
        /// The only Tef instance; all operations, events and pending responses in this class go
        /// through it.
        /// </summary>
        private readonly Tef _tef = new Tef();
        private EspeciePagamentoViewModel _especiePagamento;

        public TefService(IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _eventPublisher = eventPublisher;
            _bwInicial = new BackgroundWorker();
            _bwCrt = new BackgroundWorker();
            _bwCartDigi = new BackgroundWorker();
            // Null when the configuration service returns no configuration;
            // InicializarPropriedades then leaves the managers untouched.
            _configuracao = configuracaoClientService.ObterConfiguracao()?.Tef;
        }

        public void SetarEspeciePagamento(EspeciePagamentoViewModel especiePagamento)
        {
            _especiePagamento = especiePagamento;
            // AssinarEventos removes earlier handlers first, so calling this again replaces the
            // handlers rather than stacking them.
            AssinarEventos();
            // Configures printing, enables the configured manager and queues background
            // initialization.
            SetarTipoImpressao();
        }

        private void AssinarEventos()
        {
            // Without this, a second call would attach the worker handlers twice and each
            // transaction would start twice; removing a handler that was never added does nothing
            // in C#.
            DesassinarEventos();
            _subscriptions = new CompositeDisposable
                                  {
                                      _tef.WhenInfoNaoFiscalEvent.Subscribe(args =>
                                      {
                                          // Any other InfoNaoFiscal value leaves Retorno as the
                                          // Tef set it.
                                          switch (args.InfoNaoFiscal)
                                          {
                                              case TefTipo.InfoNaoFiscal.Subtotal:
                                                  args.Retorno = _subtotal.ToStringOrEmpty();
                                                  break;
                                              case TefTipo.InfoNaoFiscal.TotalAPagar:
                                                  args.Retorno = _totalAPagar.ToStringOrEmpty();
                                                  break;
                                          }
                                      }),
                                      _tef.WhenAguardarRespEvent.Subscribe(args =>
                                      {
                                          // A zero timeout tells the Tef to stop waiting instead
                                          // of blocking.
                                          if (args.SegundosTimeOut == 0)
                                          {
                                              args.Interromper = true;
                                          }
                                      }),
                                      _tef.WhenExibirMensagemEvent.Subscribe(args =>
                                          ThreadPrincipal.Executar(() =>
                                          {
                                              // The dialog code is routed through
                                              // ThreadPrincipal.Executar because these events are
                                              // raised while the Tef runs on a BackgroundWorker
                                              // thread, and WPF dialogs need the dispatcher
                                              // thread.
                                              switch (args.Tipo)
                                              {
                                                  case TefTipo.OperacaoMensagem.ExibirMsg:
                                                      DialogoFactory.MostrarDialogoConfirma(args.Mensagem, false, HorizontalAlignment.Center);
                                                      break;
                                                  case TefTipo.OperacaoMensagem.PerguntarMsg:
                                                      var result = DialogoFactory.MostrarDialogoSimNao(args.Mensagem, false, horizontalAlignment: HorizontalAlignment.Center);
                                                      // Anything other than Yes, such as closing the
                                                      // dialog, is reported to the Tef as Nao.
                                                      args.Resultado = result == MessageBoxResult.Yes ? TefTipo.ResultadoMensagem.Sim : TefTipo.ResultadoMensagem.Nao;
                                                      break;
                                              }
                                          })),
                                       _tef.WhenPagamentoEvent.Subscribe(args => ThreadPrincipal.Executar(() =>
                                       {
                                           // The administrator is resolved before branching
                                           // because both DTOs carry it; this throws if no card
                                           // administrator is registered.
                                           var pessoa = RetornarAdministradoraCartao(args.Resposta.Rede);

                                           // For wallet responses, an empty
                                           // CodigoAutorizacaoTransacao or EndToEnd falls back to
                                           // NumeroAutorizacao. An empty TipoCarteiraDigital falls
                                           // back to Rede, and the rate is looked up by network
                                           // only. TaxaDtoNull is used when the person is not
                                           // Juridica or has no AdministradoraCartao.
                                           if (args.Resposta.IsCarteiraDigital)
                                           {
                                               _especiePagamento.CallbackCarteiraDigital(
                                                   new TransacaoCarteiraDigitalDto
                                                   {
                                                       Pessoa = PessoaProjection.ProjectedAsDto(pessoa),
                                                       CodigoAutorizacaoTransacao = args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty()
                                                                                        ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty()
                                                                                        : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                                                       Rede = args.Resposta.Rede.ToStringEmptyWhenNull(),
                                                       Tipo = string.IsNullOrEmpty(args.Resposta.TipoCarteiraDigital) ? args.Resposta.Rede : args.Resposta.TipoCarteiraDigital,
                                                       TaxaDto = pessoa.To<Juridica>()?.AdministradoraCartao?.ObterTaxa(args.Resposta.Rede).ProjectedAsDto() ??
                                                              new TaxaDtoNull(),
                                                       EndToEndId = args.Resposta.EndToEnd.IsNullOrEmpty()
                                                                                        ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty()
                                                                                        : args.Resposta.EndToEnd.ToStringEmptyWhenNull(),
                                                       PspPagador = args.Resposta.PspPagador.ToStringEmptyWhenNull()
                                                   });
                                           }
                                           else
                                           {
                                               // In this branch IsCarteiraDigital is false, so the
                                               // flag passed to ObterTaxa equals Debito. A credit
                                               // sale in 3 installments on a given network looks up
                                               // the rate with (rede, false, 3).
                                               _especiePagamento.CallbackCartao(
                                                 new CartaoDto
                                                 {
                                                     Pessoa = PessoaProjection.ProjectedAsDto(pessoa),
                                                     CodigoAutorizacaoTransacao = args.Resposta.CodigoAutorizacaoTransacao.IsNullOrEmpty()
                                                                                      ? args.Resposta.NumeroAutorizacao.ToStringOrEmpty()
                                                                                      : args.Resposta.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                                                     Rede = args.Resposta.Rede.ToStringEmptyWhenNull(),
                                                     TipoCartao = args.Resposta.Debito ? TipoCartao.Debito : TipoCartao.Credito,
                                                     TaxaDto = pessoa.To<Juridica>()?.AdministradoraCartao?.ObterTaxa(args.Resposta.Rede, args.Resposta.Debito || args.Resposta.IsCarteiraDigital, args.Resposta.QtdParcelas).ProjectedAsDto() ??
                                                               new TaxaDtoNull(),
                                                 });
                                           }

                                           // Any responses still pending after the callback are
                                           // printed, with false passed to
                                           // ImprimirTransacoesPendentes.
                                           if (_tef.RespostasPendentes.Any())
                                           {
                                               _tef.ImprimirTransacoesPendentes(false);
                                           }
                                       }))
                                  };

            // All three workers share one completion handler that only reports errors.
            _bwInicial.DoWork += BwInicialOnDoWork;
            _bwInicial.RunWorkerCompleted += BwOnRunWorkerCompleted;

            _bwCrt.DoWork += BwCrtOnDoWork;
            _bwCrt.RunWorkerCompleted += BwOnRunWorkerCompleted;

            _bwCartDigi.DoWork += BwCartDigiOnDoWork;
            _bwCartDigi.RunWorkerCompleted += BwOnRunWorkerCompleted;
        }

        /// <summary>
        /// Can be called when nothing is subscribed: the null-conditional Dispose and the removal
        /// of handlers that are not attached both do nothing.
        /// </summary>
        public void DesassinarEventos()
        {
            _subscriptions?.Dispose();
            _subscriptions = null;

            _bwInicial.DoWork -= BwInicialOnDoWork;
            _bwInicial.RunWorkerCompleted -= BwOnRunWorkerCompleted;

            _bwCrt.DoWork -= BwCrtOnDoWork;
            _bwCrt.RunWorkerCompleted -= BwOnRunWorkerCompleted;

            _bwCartDigi.DoWork -= BwCartDigiOnDoWork;
            _bwCartDigi.RunWorkerCompleted -= BwOnRunWorkerCompleted;
        }

        /// <summary>
        /// Prefers the configured reference when it points to a juridical person with an
        /// AdministradoraCartao. Otherwise it picks among the active card administrators in the
        /// repository.
        /// </summary>
        private Pessoa RetornarAdministradoraCartao(string rede)
        {
            if (!_configuracao.AdministradoraCartaoReferencia.IsObjectIdDefaultOrEmpty())
            {
                var pessoa = _pessoaRepositoryRead.GetById(_configuracao.AdministradoraCartaoReferencia.TryParseReferencia());

                if (pessoa.IsNotNull() && pessoa.IsJuridica && pessoa.To<Juridica>().AdministradoraCartao.IsNotNull()) return pessoa;
            }

            var administradoras = ObterAdministradorasCartao();

            Pessoa pessoaFiltrada = null;

            // The network filter runs only when there are two or more administrators; a single one
            // is returned whatever its networks.
            if (administradoras.Count() > 1)
            {
                // The direct cast relies on the specification returning only juridical persons;
                // Redes is compared against the upper-cased network name.
                pessoaFiltrada = administradoras.FirstOrDefault(x => ((Juridica)x).AdministradoraCartao.Redes.Contains(rede.ToUpper()));
            }

            // Throws only when the list is empty; a failed network match is not an error.
            if (pessoaFiltrada.IsNull() && !administradoras.Any())
                throw new Exception("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.");

            // If no administrator lists the network, the last one is used. For example, with two
            // administrators where neither contains "CIELO", the second one is returned.
            return pessoaFiltrada ?? administradoras.LastOrDefault();
        }

        public IEnumerable<Pessoa> ObterAdministradorasCartao()
        {
            // Combines the AdministradoraCartao specification with the Ativo one, so inactive
            // administrators are excluded.
            return _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));
        }

        private void BwInicialOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The argument is the Tef passed to RunWorkerAsync by Inicializar.
            TestarTefInicializado((Tef)doWorkEventArgs.Argument);
        }

        /// <summary>
        /// Publishes the Tef, initializes each enabled manager not yet initialized, then makes the
        /// first enabled manager in ListaTef the default. It runs on the worker from Inicializar
        /// but synchronously from Cnc and ProcessarSubTotalETotalAPagar. Repeat calls skip managers
        /// already initialized.
        /// </summary>
        private void TestarTefInicializado(Tef tef)
        {
            _eventPublisher.Publish(tef);

            var gerenciadores = tef.ListaTef.Where(x => x.Habilitado && !x.Inicializado);
            foreach (var gerenciador in gerenciadores)
            {
                gerenciador.Inicializar();
            }

            var gerenciadorSe = tef.ListaTef.FirstOrDefault(x => x.Habilitado);
            if (gerenciadorSe != null)
            {
                tef.GerenciadorPadraoAtual = gerenciadorSe.Tipo;
            }
        }

        private void BwOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            // A successful run needs no action; only a worker exception is shown.
            if (runWorkerCompletedEventArgs.Error.IsNull()) return;

            HelperException.ShowLastException(runWorkerCompletedEventArgs.Error, "", false, false);
        }

        private void BwCrtOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The argument is the amount boxed by Crt.
            _tef.Crt((decimal)doWorkEventArgs.Argument, "0", "0", 0, null); 
        }

        private void BwCartDigiOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The argument is the amount boxed by CartDigi.
            _tef.CartDigi((decimal)doWorkEventArgs.Argument, "0", "0", 0);
        }

        public void SetarTipoImpressao()
        {
            // Printing is set to the Windows spooler before managers are enabled and
            // initialization starts.
            _tef.SetarImpressao(TefTipo.Impressao.SpoolWindows);
            InicializarPropriedades();
            Inicializar(_tef);
        }

        public void InicializarPropriedades()
        {
            // With no configuration or NaoDefinido, no manager is enabled and NumeroVias is left
            // unchanged.
            if (_configuracao == null || _configuracao.Tipo == TipoTef.NaoDefinido) return;

            // Each case enables one manager and, because the negation reads the value just set to
            // true, always sets its AutoAtivarGerenciadorPadrao to false. CieloLio maps to
            // TefPayGo, Pixpg to TefGetcard and Dialpg to TefDial.
            switch (_configuracao.Tipo)
            {
                case TipoTef.CieloLio:
                    _tef.TefPayGo.Habilitado = true;
                    _tef.TefPayGo.AutoAtivarGerenciadorPadrao = !_tef.TefPayGo.Habilitado;
                    break;
                case TipoTef.Cappta:
                    _tef.TefCappta.Habilitado = true;
                    _tef.TefCappta.AutoAtivarGerenciadorPadrao = !_tef.TefCappta.Habilitado;
                    break;
                case TipoTef.Pixpg:
                    _tef.TefGetcard.Habilitado = true;
                    _tef.TefGetcard.AutoAtivarGerenciadorPadrao = !_tef.TefGetcard.Habilitado;
                    break;
                case TipoTef.Sitef:
                    _tef.TefSitef.Habilitado = true;
                    _tef.TefSitef.AutoAtivarGerenciadorPadrao = !_tef.TefSitef.Habilitado;
                    break;
                case TipoTef.Elgin:
                    _tef.TefElgin.Habilitado = true;
                    _tef.TefElgin.AutoAtivarGerenciadorPadrao = !_tef.TefElgin.Habilitado;
                    break;
                case TipoTef.Dialpg:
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

                default:
                    break;
            }

            // One copy when Sitef is enabled, two otherwise.
            _tef.NumeroVias = !_tef.TefSitef.Habilitado ? 2 : 1;
        }

        public void Inicializar(Tef tef)
        {
            // A request made while initialization is running is dropped, not queued.
            if (_bwInicial.IsBusy) return;
            _bwInicial.RunWorkerAsync(tef);
        }

        /// <summary>
        /// Starts a card payment for the given amount; failures before the worker starts are shown
        /// in a dialog.
        /// </summary>
        public void Crt(decimal valor)
        {
            try
            {
                // Stops before any transaction starts, because each payment response must be
                // attributed to an administrator.
                if (!ObterAdministradorasCartao().Any())
                    throw new Exception("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.");

                _tef.SuportaReajuste = false;
                // The amount is passed as both value and subtotal, with zero already paid.
                ProcessarSubTotalETotalAPagar(valor, valor, 0);
                // When a card transaction is already running, the state above has still been
                // updated but no new transaction starts.
                if (_bwCrt.IsBusy) return;
                _bwCrt.RunWorkerAsync(valor);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Runs the cancellation synchronously on the caller's thread and returns false after
        /// showing the message on any exception.
        /// </summary>
        public bool Cnc(string rede, string nsu, DateTime dataHoraTransacao, decimal valor, bool forcarCancelamento = false)
        {
            try
            {
                TestarTefInicializado(_tef);

                return _tef.Cnc(rede, nsu, dataHoraTransacao, valor, forcarCancelamento);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, HorizontalAlignment.Center);
                return false;
            }
        }

        /// <summary>
        /// Example with valor 100, subTotal 100, totalPagamentos 0 and no pending responses:
        /// _totalAPagar becomes 0 and MultiplosCartoes is 100 != 0 + 100, false. With pending
        /// responses totalling 30 paid, _totalAPagar becomes -30 and MultiplosCartoes keeps its old
        /// value.
        /// </summary>
        private void ProcessarSubTotalETotalAPagar(decimal valor, decimal subTotal, decimal totalPagamentos)
        {
            _subtotal = subTotal;
            _totalAPagar = totalPagamentos;

            _totalAPagar -= _tef.RespostasPendentes.TotalPago + _tef.RespostasPendentes.TotalDesconto;

            if (_tef.RespostasPendentes.Count == 0)
            {
                // Recomputed only when no response is pending, so a split payment already in
                // progress keeps its flag.
                _tef.MultiplosCartoes = _subtotal != _totalAPagar + valor;
            }

            // Initializes the managers synchronously before the worker starts the transaction.
            TestarTefInicializado(_tef);
        }

        /// <summary>
        /// Same checks and state setup as Crt, but the transaction runs on the digital-wallet
        /// worker.
        /// </summary>
        public void CartDigi(decimal valor)
        {
            try
            {
                if (!ObterAdministradorasCartao().Any())
                    throw new Exception("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.");

                _tef.SuportaReajuste = false;
                ProcessarSubTotalETotalAPagar(valor, valor, 0);
                if (_bwCartDigi.IsBusy) return;
                _bwCartDigi.RunWorkerAsync(valor);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, HorizontalAlignment.Center);
            }
        }
    }
}
