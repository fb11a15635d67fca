/*
 * View model for a fuel-station point-of-sale panel that lists pending fuelings pushed through the
 * event publisher, lets the operator filter them by nozzle and attendant, select them and send
 * them to the fiscal document on the right-hand panel, or delete them or register them as
 * calibrations. It also reacts to messages about lost and restored communication with the
 * concentrator, keeps the per-nozzle and total-loss state, and prints management reports through
 * the emissor. Printing waits for a closed fiscal document: an action runs at once on a
 * BackgroundWorker, or it is queued in a dictionary that is drained the next time the document
 * panel reports a closed state. SetarModoFuncionamento swaps the emissor and selectors and
 * subscribes to the fiscal-journey state, so _jornadaFiscalAberta stays false until it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Entities.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using ItemDocumentoFiscalCombustivel=Otus.Modulo.PontoDeVendas.ViewModels.ItemDocumentoFiscalCombustivel;

// ReSharper disable BuiltInTypeReferenceStyle

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Properties use GetProperty/SetProperty so bindings are notified. The three lists (fuelings,
    /// nozzles, attendants) are the state that filtering, selection and the summary texts read.
    /// </summary>
    public class PainelEsquerdoPosto : UpdateViewBindableBase, IPainelEsquerdo
    {
        private IEmissorService _emissorService;
        private Seletor<IPainel> _seletorDireito;
        private Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Actions waiting for the document to close, keyed by Acao.Id. Dictionary.Add throws on a
        /// duplicate key, so a second action with the same Id cannot be queued while the first is
        /// pending.
        /// </summary>
        private readonly IDictionary<String, Acao> _acoesQuandoEstadoDocumentoFechado = new Dictionary<String, Acao>();
        private readonly ISessaoService _sessaoService;
        private readonly IWService _service;
        private readonly IEventPublisher _eventPublisher;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<PreDocumentoFiscalNotaManualPosto> _preDocumentoFiscalNotaManualPostoRepositoryRead;
        private readonly IRepositoryBaseWrite<PreDocumentoFiscal> _preDocumentoFiscalRepositoryWrite;
        private readonly IRepositoryBaseWrite<PreDocumentoFiscalNotaManualPosto> _preDocumentoFiscalNotaManualPostoRepositoryWrite;
        private readonly IRepositoryBaseWrite<PerdaComunicacaoTotal> _perdaComunicacaoRepositoryWrite;
        private readonly IRepositoryWrite<Movimentacao> _movimentacaoRepositoryWrite;
        /// <summary>
        /// Nozzles that currently have no communication, one entry per BicoNoSoftware. The same
        /// list instance is handed to every AbastecimentoViewModel and to PainelAfericaoManual, so
        /// they see later additions and removals.
        /// </summary>
        private readonly List<NotificouSituacaoComunicacaoBicoResponse> _semComunicacao = new List<NotificouSituacaoComunicacaoBicoResponse>();
        /// <summary>
        /// Pending encerrante continuity breaks, one per IdBico; the first received entry for a
        /// nozzle is kept. Shared by reference with each fueling view model.
        /// </summary>
        private readonly List<QuebraContinuidadeEncerranteResponse> _quebrasContinuidadeEncerranteResponse = new List<QuebraContinuidadeEncerranteResponse>();
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<PromocaoScanntech> _promocaoScanntechRepositoryRead;
        /// <summary>
        /// Subscription to the document panel's closed-state changes. Null means no subscription is
        /// active; it is created when the first action is queued and disposed once a closed event
        /// finds the queue empty.
        /// </summary>
        private IDisposable _estadoDocumentoFechado;
        /// <summary>
        /// Runs a single immediate action; a request that arrives while it is busy is not started.
        /// </summary>
        private readonly BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Runs the start-up work triggered when the emissor reports it has loaded.
        /// </summary>
        private readonly BackgroundWorker _bwEmissorCarregado;
        /// <summary>
        /// Drains the queued actions; its handlers are attached when the queue subscription is
        /// created.
        /// </summary>
        private readonly BackgroundWorker _bwDocumentoFechado;
        /// <summary>
        /// Subscriptions bound to the current emissor, replaced as a whole whenever the operating
        /// mode changes.
        /// </summary>
        private CompositeDisposable _emissorDisposable;
        /// <summary>
        /// Updated only by the emissor's journey-state event. It gates importing and deleting for
        /// an IEcfService, the continuity-break command and the physical stock check.
        /// </summary>
        private bool _jornadaFiscalAberta;
        private bool _semComunicacaoServidor;
        private bool _semComunicacaoPostoService;
        private IDisposable _listaBicosItemSelecionadoDisposable;
        private IDisposable _listaFrentistasItemSelecionadoDisposable;
        /// <summary>
        /// Active attendants loaded once at construction; used for the filter list and passed to
        /// every fueling view model.
        /// </summary>
        private readonly IEnumerable<Pessoa> _frentistas;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// Order matters here: the stored total-loss record is read before any view model is
        /// created, because view models receive PerdaComunicacaoTotal at creation. Commands are
        /// built after the event subscriptions, and the workers are built before the first list
        /// refresh can need them.
        /// </summary>
        public PainelEsquerdoPosto(IPostoService postoService, ISessaoService sessaoService, IWService service, IEventPublisher eventPublisher, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IRepositoryRead<PreDocumentoFiscalNotaManualPosto> preDocumentoFiscalNotaManualPostoRepositoryRead, IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite, IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite, IRepositoryBaseWrite<PreDocumentoFiscalNotaManualPosto> preDocumentoFiscalNotaManualPostoRepositoryWrite, IRepositoryBaseWrite<PerdaComunicacaoTotal> perdaComunicacaoRepositoryWrite, IRepositoryRead<PerdaComunicacaoTotal> perdaComunicacaoRepositoryRead, IEmissorService emissorService, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, IRepositoryRead<Pessoa> pessoaRepositoryRead, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead, IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead, IImpressoraNaoFiscalService impressoraNaoFiscalService)
        {
            MostrarBotaoFiltro = Visibility.Collapsed;
            // Reads the stored total-communication-loss record, or null when there is none. A loss
            // recorded earlier therefore keeps gating calibration and manual registration after
            // the panel is rebuilt.
            PerdaComunicacaoTotal = perdaComunicacaoRepositoryRead.FindOne(EntityBaseSpecification<PerdaComunicacaoTotal>.All());
            postoService.Criar();
            // Any configuration change forces a reconnect: disconnect first, then connect again
            // with the new settings.
            eventPublisher.GetEvent<ConfiguracaoDto>(dto => { postoService.Desconectar(); postoService.Conectar(); });
            _sessaoService = sessaoService;
            _service = service;
            _eventPublisher = eventPublisher;
            _emissorService = emissorService;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _promocaoScanntechRepositoryRead = promocaoScanntechRepositoryRead;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _preDocumentoFiscalNotaManualPostoRepositoryRead = preDocumentoFiscalNotaManualPostoRepositoryRead;
            _preDocumentoFiscalRepositoryWrite = preDocumentoFiscalRepositoryWrite;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _preDocumentoFiscalNotaManualPostoRepositoryWrite = preDocumentoFiscalNotaManualPostoRepositoryWrite;
            _perdaComunicacaoRepositoryWrite = perdaComunicacaoRepositoryWrite;
            // A burst of loaded events while the worker is still running is collapsed into one
            // run, because IsBusy drops the extra requests instead of queuing them.
            _emissorService.WhenEmissorCarregadoEvent.Subscribe(args =>
            {
                if (!_bwEmissorCarregado.IsBusy)
                {
                    _bwEmissorCarregado.RunWorkerAsync();
                }
            });
            // Server reachability flips a flag that the import and delete commands read, and
            // re-applies document blocking for emissors that are not an IEcfService.
            eventPublisher.GetEvent<SemComunicacaoServidorEvent>(x =>
            {
                _semComunicacaoServidor = true;
                ControlarDocumentoFiscalBloqueadoSemComunicacaoServidor();
            });
            eventPublisher.GetEvent<ComunicandoServidorEvent>(x =>
            {
                _semComunicacaoServidor = false;
                ControlarDocumentoFiscalBloqueadoSemComunicacaoServidor();
            });
            eventPublisher.GetEvent<ConnectPontoDeVendaPostoServiceResponse>(ProcessarConectouPostoService);
            eventPublisher.GetEvent<SemConfiguracaoPostoServiceEvent>(ProcessarMensagemPostoService);
            eventPublisher.GetEvent<SemComunicacaoPostoServiceEvent>(ProcessarMensagemPostoService);
            eventPublisher.GetEvent<NovoAbastecimentoResponse>(AdicionarAbastecimento);
            eventPublisher.GetEvent<IEnumerable<IAbastecimento>>(RemoverAbastecimentos);
            eventPublisher.GetEvent<QuebraContinuidadeEncerranteResponse>(OnRecebeuQuebraContinuidadeEncerrante);
            eventPublisher.GetEvent<RemoverQuebraContinuidadeEncerranteResponse>(OnRemoveuQuebraContinuidadeEncerrante);
            eventPublisher.GetEvent<RegistroDescontinuidadeEncerrante>(ProcessarRegistroDescontinuidadeEncerrante);
            // Communication-loss reports, per-nozzle notifications, billing before a discontinuity
            // and manual-note registration are wired only under DadosSistema.IsPaf. Otherwise loss
            // notifications reach _semComunicacao only through the connect response.
            if (DadosSistema.IsPaf)
            {
                eventPublisher.GetEvent<PerdeuComunicacaoTotalResponse>(NotificarPerdaComunicacaoTotal);
                eventPublisher.GetEvent<RetornouComunicacaoTotalResponse>(NotificarRetornoComunicacaoTotal);
                eventPublisher.GetEvent<NotificouSituacaoComunicacaoBicoResponse>(NotificarSituacaoComunicacaoBico);
                eventPublisher.GetEvent<AntesRegistrarDescontinuidadeEncerrante>(ProcessarAntesRegistrarDescontinuidadeEncerrante);
                eventPublisher.GetEvent<RegistroNotaManualQuebraContinuidadeEncerrante>(ProcessarRegistroNotaManualQuebraContinuidadeEncerrante);
            }
            // CanExecute predicates are evaluated by the DevExpress commands. Most of them turn
            // false while the posto service is unreachable.
            CtrlFCommand = new AsyncCommand(FiltrarLista, () => !_semComunicacaoPostoService);
            InsertCommand = new AsyncCommand(ImportarAbastecimentos, PodeImportarAbastecimentos);
            CtrlAltXCommand = new AsyncCommand(ExcluirAbastecimentos, PodeExcluirAbastecimentos);
            CtrlF6Command = new DelegateCommand(RegistrarAfericao, PodeRegistrarAfericao);
            // The lambda calls AtualizarPrecos with its default argument, so a manual price update
            // always shows the confirmation dialog, unlike the timed check.
            CtrlF7Command = new DelegateCommand(()=> { AtualizarPrecos(); }, () => !_semComunicacaoPostoService);
            CtrlF8Command = new DelegateCommand(_seletorDireito.Selecionar<PainelPreset>, () => !_semComunicacaoPostoService);
            CtrlDCommand = new DelegateCommand(() =>
            {
                _seletorDireito.Selecionar<PainelObservacaoPosto>();
            }, PodeAdicionarDadosVeiculo);
            CtrlSCommand = new DelegateCommand(AbrirStatusBicos, PodeAbrirStatusBicos);
            CtrlAltSCommand = new DelegateCommand(AbrirStatusTanques, PodeAbrirStatusTanques);
            CtrlNCommand = new DelegateCommand(RegistrarAbastecimentoManual, PodeRegistrarAbastecimentoManual);
            CtrlQCommand = new DelegateCommand(RegistrarQuebraContinuidadeEncerrante, PodeRegistrarQuebraContinuidadeEncerrante);
            SpaceCommand = new DelegateCommand(Selecionar);
            CtrlACommand = new DelegateCommand(() => { TodosSelecionados = !TodosSelecionados; });
            // Shortcut label, description and command for the ribbon. The Space and Ctrl+A
            // commands exist but are not listed here.
            MenuRibbon = new List<ItemMenuAtalho>
            {
				new ItemMenuAtalho("Insert", "Importar abastecimento", InsertCommand, null),
                new ItemMenuAtalho("Ctrl+Alt+X", "Excluir abastecimento", CtrlAltXCommand, null),
                new ItemMenuAtalho("Ctrl+S", "Status bicos", CtrlSCommand, null),
                new ItemMenuAtalho("Ctrl+Alt+S", "Status tanques", CtrlAltSCommand, null),
                new ItemMenuAtalho("Ctrl+N", "Registrar abastecimento", CtrlNCommand, null),
                new ItemMenuAtalho("Ctrl+Q", "Quebra da continuidade", CtrlQCommand, null),
                new ItemMenuAtalho("Ctrl+F7", "Atualizar preços", CtrlF7Command, null),
                new ItemMenuAtalho("Ctrl+F8", "Preset", CtrlF8Command, null),
                new ItemMenuAtalho("Ctrl+F6", "Aferição", CtrlF6Command, null),
                new ItemMenuAtalho("Ctrl+D", "Dados do veículo", CtrlDCommand, null),
                new ItemMenuAtalho("Ctrl+F", "Filtrar lista", CtrlFCommand, null)
            };
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += BwOnDoWork;
            _backgroundWorker.RunWorkerCompleted += BackgroundWorkerOnRunWorkerCompleted;
            _bwEmissorCarregado = new BackgroundWorker();
            _bwEmissorCarregado.DoWork += BwEmissorCarregadoOnDoWork;
            _bwEmissorCarregado.RunWorkerCompleted += BwEmissorCarregadoOnRunWorkerCompleted;
            _bwDocumentoFechado = new BackgroundWorker();
            _frentistas = _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.Frentistas()));
            CriarListaFrentistas(_frentistas);
            ((BindableBase)Lista).PropertyChanged += ListaOnPropertyChanged;
            // Observable.Interval fires on the Rx default scheduler, a thread-pool thread, so the
            // price check runs off the UI thread once a minute.
            Observable.Interval(TimeSpan.FromMinutes(1)).Subscribe(x =>
            {
                VerificarAlteracaoPreco();
            });
        }

        /// <summary>
        /// Asks the server whether nozzle prices changed and, if so, pushes them to the
        /// concentrator without a dialog. Any failure is swallowed, so a failed tick has no visible
        /// effect and the next tick tries again.
        /// </summary>
        private void VerificarAlteracaoPreco()
        {
            try
            {
                var hasChanged = _service.Canal<IPostoCombustivelModuleService, bool>(x => x.VerificarAlteracaoPreco());
                if (hasChanged)
                {
                    AtualizarPrecos(false);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Recomputes both counter labels whenever the list size changes. Other property changes
        /// are ignored.
        /// </summary>
        private void ListaOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals(nameof(Lista.Numero)))
            {
                RaisePropertyChanged(() => NumeroAbastecimentosToText);
                RaisePropertyChanged(() => NumeroAbastecimentosSelecionadosToText);
            }
        }

        /// <summary>
        /// Rebuilds the attendant filter. The old selection subscription is disposed first,
        /// otherwise the clearing and refilling would trigger filtering through it. The "all" entry
        /// goes first, then attendants by name, and the first entry is selected.
        /// </summary>
        private void CriarListaFrentistas(IEnumerable<Pessoa> pessoas)
        {
            ListaFrentistas.Limpar();
            _listaFrentistasItemSelecionadoDisposable?.Dispose();
            ListaFrentistas.Adicionar(FrentistaViewModel.CriarTodos());
            // Each active attendant is cast to Fisica, and its Frentista code becomes the value
            // compared against Abastecimento.Frentista when filtering.
            var frentistaViewModels = pessoas.OrderBy(x => x.Nome).Select(y => new FrentistaViewModel(y.To<Fisica>().Frentista.Codigo, y.Nome));
            ListaFrentistas.Adicionar(frentistaViewModels);
            ListaFrentistas.PosicionarNoPrimeiro();
            VerificarBotaoFiltro();
            // Selecting an attendant refilters at once only while the filter button is hidden,
            // that is with 500 fuelings or fewer. With larger lists filtering waits for Ctrl+F.
            _listaFrentistasItemSelecionadoDisposable = ListaFrentistas.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                if (MostrarBotaoFiltro == Visibility.Collapsed)
                {
                    FiltrarLista();
                }
            });
        }

        public Visibility MostrarBotaoFiltro
        {
            get => GetProperty(() => MostrarBotaoFiltro);
            set => SetProperty(() => MostrarBotaoFiltro, value);
        }

        /// <summary>
        /// Shows a "filtering" message, then hides every fueling and reveals only those matching
        /// the selected nozzle and attendant. Example: nozzle 3 with attendant "all" reveals only
        /// fuelings whose NumeroDoBicoNoSoftware is 3. The continuation refreshes the counters and
        /// hides the message.
        /// </summary>
        private Task FiltrarLista()
        {
            ProcessarMensagemPostoService(new FiltrandoAbastecimentosEvent());
            // Lets the dispatcher render the filtering message before the work starts.
            DispatcherHelper.DoEvents();
            return Task.Factory
                .StartNew(() =>
                {
                    // Hiding everything first lets each branch below reveal only the matches
                    // instead of toggling every item.
                    foreach (var viewModel in Lista.Itens)
                    {
                        viewModel.EsconderDaTela();
                    }
                    if (ListaBicos.ItemSelecionado.IsTodos && ListaFrentistas.ItemSelecionado.IsTodos)
                    {
                        foreach (var viewModel in Lista.Itens)
                        {
                            viewModel.MostrarNaTela();
                        }
                    }
                    else if (ListaBicos.ItemSelecionado.IsTodos)
                    {
                        foreach (var viewModel in Lista.Itens.Where(a => a.Abastecimento.Frentista.Equals(ListaFrentistas.ItemSelecionado.Codigo)))
                        {
                            viewModel.MostrarNaTela();
                        }
                    }
                    else if (ListaFrentistas.ItemSelecionado.IsTodos)
                    {
                        // The nozzle entry's Numero is converted with ToInt so it can be compared
                        // with the fueling's numeric nozzle number.
                        foreach (var viewModel in Lista.Itens.Where(a => a.Abastecimento.NumeroDoBicoNoSoftware.Equals(ListaBicos.ItemSelecionado.Numero.ToInt())))
                        {
                            viewModel.MostrarNaTela();
                        }
                    }
                    else
                    {
                        foreach (var viewModel in Lista.Itens.Where(a => a.Abastecimento.NumeroDoBicoNoSoftware.Equals(ListaBicos.ItemSelecionado.Numero.ToInt()) && a.Abastecimento.Frentista.Equals(ListaFrentistas.ItemSelecionado.Codigo)))
                        {
                            viewModel.MostrarNaTela();
                        }
                    }
                })
                .ContinueWith(task =>
                {
                    RaisePropertyChanged(() => NumeroAbastecimentosToText);
                    RaisePropertyChanged(() => NumeroAbastecimentosSelecionadosToText);
                    ProcessarMensagemPostoService(new ParouFiltroAbastecimentosEvent());
                });
        }

        #region BackGround Worker

        /// <summary>
        /// Runs only under DadosSistema.IsPaf. Order: print the queued communication reports first,
        /// then emit pending manual-note coupons, then tell subscribers whether manual notes are
        /// enabled, which depends on a stored total loss.
        /// </summary>
        private void BwEmissorCarregadoOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (!DadosSistema.IsPaf)
            {
                return;
            }
            ImprimirRelatoriosNotificacaoComunicacao();
            EmitirCuponsFiscaisNotasManuaisContingencia();
            OnHabilitouNotaManualEvent(PerdaComunicacaoTotal != null);
        }

        /// <summary>
        /// Runs the queued communication reports, oldest DataHora first. The keys are copied into a
        /// list before the loop because each pass removes its entry from the dictionary.
        /// </summary>
        private void ImprimirRelatoriosNotificacaoComunicacao()
        {
            foreach (var kv in _acoesQuandoEstadoDocumentoFechado.Where(x => x.Value is NotificacaoComunicacaoAcao).OrderBy(x => x.Value.DataHora).Select(x => x.Key).ToListEmptyWhenNull())
            {
                var acao = _acoesQuandoEstadoDocumentoFechado[kv];
                var backgroundWorkerArgument = acao.Action;
                string mensagemAnterior = String.Empty;
                if (!String.IsNullOrWhiteSpace(backgroundWorkerArgument.Message))
                {
                    // The current panel message is saved only when the action has its own message,
                    // so it can be restored afterwards.
                    mensagemAnterior= _seletorDireito.Get<IPainelMensagem>().Informacao;
                    LoaderProcessoService.MostrarLoader(backgroundWorkerArgument.Message);
                    ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(backgroundWorkerArgument.Message));
                   
                }
                try
                {
                    backgroundWorkerArgument.Action();
                }
                catch (Exception e)
                {
                    e.ShowLastException();
                }
                finally
                {
                    // The entry is removed even when the action threw, so a failed report is shown
                    // once and not retried.
                    _acoesQuandoEstadoDocumentoFechado.Remove(kv);
                    if (!String.IsNullOrWhiteSpace(mensagemAnterior))
                    {
                        LoaderProcessoService.EsconderLoader();
                        ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(mensagemAnterior));
                    }
                }
            }
        }

        /// <summary>
        /// Emits coupons for every stored pending manual note; nothing happens when none are
        /// stored.
        /// </summary>
        private void EmitirCuponsFiscaisNotasManuaisContingencia()
        {
            var notasManuaisPendentes = _preDocumentoFiscalNotaManualPostoRepositoryRead.Find(EntityBaseSpecification<PreDocumentoFiscalNotaManualPosto>.All());
            if (!notasManuaisPendentes.Any())
            {
                return;
            }
            EmitirCuponsFiscaisPreDocumentoFiscalNotaManualPosto(notasManuaisPendentes);
        }

        /// <summary>
        /// Shows a per-note progress message and emits each note in turn, then restores the
        /// previous message. Exceptions are not caught here: they reach the caller, and the
        /// remaining notes are left unprocessed.
        /// </summary>
        private void EmitirCuponsFiscaisPreDocumentoFiscalNotaManualPosto(IEnumerable<PreDocumentoFiscalNotaManualPosto> notasManuais)
        {
            var mensagemAnterior = _seletorDireito.Get<IPainelMensagem>().Informacao;
            foreach (var notaManual in notasManuais)
            {
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(String.Format("Emitindo cupom fiscal da nota: {0}", notaManual.PreDocumentoFiscal.Numero)));
                EmitirCupomFiscalNotaManual(notaManual);
            }
            ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(mensagemAnterior));
        }

        /// <summary>
        /// After the start-up work, and only under DadosSistema.IsPaf, checks the previous month's
        /// physical fuel stock and then asks the emissor to verify its state.
        /// </summary>
        private void BwEmissorCarregadoOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (!DadosSistema.IsPaf)
            {
                return;
            }
            VerificarEstoqueFisicoCombustiveisMesAnterior();
            _emissorService.VerificarEstado();
        }

        /// <summary>
        /// Executes one BackgroundWorkerArgument. When it carries a message, the current panel text
        /// is saved in Result so the completion handler can put it back. An exception from the
        /// action ends up in the completion's Error.
        /// </summary>
        private void BwOnDoWork(object sender, DoWorkEventArgs eventArgs)
        {
            var backgroundWorkerArgument = (BackgroundWorkerArgument)eventArgs.Argument;
            if (backgroundWorkerArgument.IsNull())
            {
                return;
            }
            if (!String.IsNullOrWhiteSpace(backgroundWorkerArgument.Message))
            {
                eventArgs.Result = _seletorDireito.Get<IPainelMensagem>().Informacao;
                LoaderProcessoService.MostrarLoader(backgroundWorkerArgument.Message);
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(backgroundWorkerArgument.Message));
            }
            backgroundWorkerArgument.Action();
        }

        /// <summary>
        /// Hides the loader and restores the saved message only when a non-blank text was saved in
        /// Result. Any error from the action is then displayed.
        /// </summary>
        private void BackgroundWorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (!String.IsNullOrWhiteSpace(runWorkerCompletedEventArgs.Result?.ToString()))
            {
                LoaderProcessoService.EsconderLoader();
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(runWorkerCompletedEventArgs.Result.ToString()));
            }
            runWorkerCompletedEventArgs.Error?.ShowLastException();
        }

        #endregion

        #region Verificar estoque físico combustíveis

        /// <summary>
        /// Uses the emissor's movement date moved back one month. For example, a movement date of
        /// 15 March checks 15 February.
        /// </summary>
        public void VerificarEstoqueFisicoCombustiveisMesAnterior()
        {
            var dataMovimento = _emissorService.RetornarDataMovimento().AddMonths(-1);
            VerificarEstoqueFisicoCombustiveis(dataMovimento);
        }


        /// <summary>
        /// Does nothing, and does not invoke the callback, unless the document is closed, no Z
        /// reduction is pending and the fiscal journey is open. If the server query fails, the
        /// error is shown and the result is treated as false. When the server answers true, the
        /// stock panel takes over the callback; otherwise the callback runs at once.
        /// </summary>
        public void VerificarEstoqueFisicoCombustiveis(DateTime dataMovimento, Action acaoDepoisVerificarEstoqueFisico = null)
        {
            if (!_emissorService.VerificarDocumentoFiscalFechado() || _emissorService.VerificarReducaoZPendente() || !_jornadaFiscalAberta)
            {
                return;
            }
            var possuiLancamentoEstoqueFisico = false;
            try
            {
                possuiLancamentoEstoqueFisico = _service.Canal<IPostoCombustivelModuleService, bool>(x => x.VerificarLancamentoEstoqueFisicoCombustivel(dataMovimento));
            }
            catch (Exception e)
            {
                e.ShowLastException("Falha ao verificar lançamento de estoque físico!");
            }
            if (possuiLancamentoEstoqueFisico)
            {
                ThreadPrincipal.Executar(() =>
                {
                    _seletorDireito.Get<PainelEstoqueFisicoCombustivel>().SetarAcaoAoConcluir(acaoDepoisVerificarEstoqueFisico);
                    _seletorDireito.Selecionar<PainelEstoqueFisicoCombustivel>();
                });
                return;
            }
            acaoDepoisVerificarEstoqueFisico?.Invoke();
        }
        #endregion

        #region Metodos

        /// <summary>
        /// An empty message means the action runs without a loader or panel message.
        /// </summary>
        private BackgroundWorkerArgument CriarAcao(Action action, string message = "")
        {
            return new BackgroundWorkerArgument(action, message);
        }

        /// <summary>
        /// Emits the fiscal document from the note's items and promotional messages, then makes the
        /// pre-document effective. The pending record is deleted last, so a failed emission leaves
        /// the note stored for the next attempt.
        /// </summary>
        public void EmitirCupomFiscalNotaManual(PreDocumentoFiscalNotaManualPosto nota)
        {
            _emissorService.EmitirDocumentoFiscal(nota.PreDocumentoFiscal.Itens, null, null, nota.MensagensPromocionais.ToArray());
            nota.Efetivar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, _emissorService);
            _preDocumentoFiscalNotaManualPostoRepositoryWrite.Delete(nota);
        }

        private void ProcessarMensagemPostoService(object obj)
        {
            obj.ToDo<ConnectPontoDeVendaPostoServiceResponse>(conectado =>
            {
                _semComunicacaoPostoService = false;
                Mensagem = string.Empty;
                MostrarMensagem = false;
                MostrarListaBicosEFrentistas = true;
            });
            obj.ToDo<SemComunicacaoPostoServiceEvent>(semComunicacao =>
            {
                _semComunicacaoPostoService = true;
                MostrarMensagem = true;
                Mensagem = semComunicacao.Mensagem;
                MostrarListaBicosEFrentistas = false;
            });
            obj.ToDo<SemConfiguracaoPostoServiceEvent>(semConfiguracao =>
            {
                _semComunicacaoPostoService = true;
                MostrarMensagem = true;
                Mensagem = semConfiguracao.Mensagem;
            });
            obj.ToDo<FiltrandoAbastecimentosEvent>(filtrando =>
            {
                MostrarMensagem = true;
                Mensagem = filtrando.Mensagem;
            });
            obj.ToDo<ParouFiltroAbastecimentosEvent>(filtrando =>
            {
                MostrarMensagem = false;
            });
        }

        /// <summary>
        /// On connect, and under DadosSistema.IsPaf, a stored total loss is cleared and a return
        /// report is printed or queued when at least one nozzle reports RetornoComunicacao. Nozzles
        /// reporting a loss are recorded, and the fueling list is rebuilt on the UI thread.
        /// </summary>
        private void ProcessarConectouPostoService(ConnectPontoDeVendaPostoServiceResponse obj)
        {
            ProcessarMensagemPostoService(obj);
            var bicosRetornaramComunicacao = obj.Notificacoes.Where(x => x.Situacao == SituacaoComunicacaoConcentrador.RetornoComunicacao).ToArray();
            if (DadosSistema.IsPaf && PerdaComunicacaoTotal.IsNotNull() && bicosRetornaramComunicacao.Any())
            {
                PerdaComunicacaoTotal = null;
                _perdaComunicacaoRepositoryWrite.DeleteAll();
                ExecutarAcaoQuandoDocumentoFechado(CriarAcaoImprimirRetornoComunicacao(bicosRetornaramComunicacao));
            }
            var bicosPerderamComunicacao = obj.Notificacoes.Where(x => x.Situacao == SituacaoComunicacaoConcentrador.PerdaComunicacao);
            AdicionarNotificacoes(bicosPerderamComunicacao.ToArray());
            ThreadPrincipal.Executar(() => AdicionarAbastecimentos(obj));
        }

        /// <summary>
        /// Rebuilds the list from the connect response, newest first. The server's DTOs, fetched
        /// synchronously by waiting on Result, say whether the pista receipt was already printed,
        /// and that flag decides whether creating each view model prints it.
        /// </summary>
        private void AdicionarAbastecimentos(ConnectPontoDeVendaPostoServiceResponse obj)
        {
            Lista.Limpar();
            var abastecimentos = _service.Canal<IPostoCombustivelModuleService, Task<IEnumerable<AbastecimentoDto>>>(x => x.ObterAbastecimentosDto(obj.Abastecimentos.Select(y => y.Id))).Result;
            var viewModels = obj.Abastecimentos.OrderByDescending(x => x.DataHora).Select(y => CriarAbastecimentoViewModel(y, !abastecimentos.FirstOrDefault(x => x.Id.Equals(y.Id)).ImpressoComprovantePista)).ToListEmptyWhenNull();
            Lista.Adicionar(viewModels);
            Lista.PosicionarNoPrimeiro();
            CriarListaBicos(obj.Abastecimentos);
        }

        /// <summary>
        /// Rebuilds the nozzle filter. The old selection subscription is disposed and the re-sort
        /// handler detached first, so the rebuild does not refilter or sort mid-way. Example:
        /// fuelings on nozzles 4, 2 and 4 give the entries "all", 2 and 4.
        /// </summary>
        private void CriarListaBicos(IEnumerable<IAbastecimento> abastecimentos)
        {
            ListaBicos.Limpar();
            _listaBicosItemSelecionadoDisposable?.Dispose();
            ListaBicos.AlterouEvent -= OnListaBicosOnAlterouEvent;
            ListaBicos.Adicionar(BicoViewModel.CriarTodos());
            var viewModels = abastecimentos.GroupBy(g => g.NumeroDoBicoNoSoftware).OrderBy(x => x.Key).Select(y => new BicoViewModel(y.Key));
            ListaBicos.Adicionar(viewModels);
            ListaBicos.Ordenar(i => i.NumeroBicoNoSoftware);
            ListaBicos.PosicionarNoPrimeiro();
            VerificarBotaoFiltro();
            _listaBicosItemSelecionadoDisposable = ListaBicos.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                if (MostrarBotaoFiltro == Visibility.Collapsed)
                {
                    FiltrarLista();
                }
            });
            ListaBicos.AlterouEvent += OnListaBicosOnAlterouEvent;
        }

        /// <summary>
        /// Keeps the nozzle entries ordered by number after any change to the list.
        /// </summary>
        private void OnListaBicosOnAlterouEvent(object o, IEnumerable<BicoViewModel> models)
        {
            ListaBicos.Ordenar(i => i.NumeroBicoNoSoftware);
        }

        /// <summary>
        /// More than 500 fuelings shows the filter button and switches filtering to manual.
        /// Example: 501 items gives Visible, while 500 gives Collapsed.
        /// </summary>
        private void VerificarBotaoFiltro()
        {
            MostrarBotaoFiltro = Lista.Numero > 500 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Called after a fueling is inserted. If its nozzle already has an entry and a different
        /// specific nozzle is selected, the new item is hidden so the active filter still holds.
        /// Otherwise a new entry is added and the previous selection is restored if the addition
        /// moved it.
        /// </summary>
        private void AdicionarListaBicos(AbastecimentoViewModel viewModel)
        {
            VerificarBotaoFiltro();
            var itemSelecionado = ListaBicos.ItemSelecionado.NumeroBicoNoSoftware;
            if (ListaBicos.Existe(x => x.NumeroBicoNoSoftware.Equals(viewModel.Abastecimento.NumeroDoBicoNoSoftware)))
            {
                if (!itemSelecionado.Equals(viewModel.Abastecimento.NumeroDoBicoNoSoftware) && !ListaBicos.ItemSelecionado.IsTodos)
                {
                    viewModel.EsconderDaTela();
                }
                return;
            }
            ListaBicos.Adicionar(new BicoViewModel(viewModel.Abastecimento.NumeroDoBicoNoSoftware));
            if(!itemSelecionado.Equals(ListaBicos.ItemSelecionado.NumeroBicoNoSoftware))
            {
                ListaBicos.Posicionar(x=> x.NumeroBicoNoSoftware.Equals(itemSelecionado));
            }
        }

        /// <summary>
        /// A nozzle entry stays while any listed fueling still uses that nozzle. When the last one
        /// goes, the entry is removed and the earlier selection is looked up again by Numero.
        /// </summary>
        private void RemoverListaBicos(IAbastecimento abastecimento)
        {
            VerificarBotaoFiltro();
            if (Lista.Itens.Count(x => x.Abastecimento.NumeroDoBicoNoSoftware.Equals(abastecimento.NumeroDoBicoNoSoftware)) > 0)
            {
                return;
            }
            var itemSelecionado = ListaBicos.ItemSelecionado.Numero;
            var viewModel = ListaBicos.Itens.FirstOrDefault(x => x.NumeroBicoNoSoftware.Equals(abastecimento.NumeroDoBicoNoSoftware));
            ListaBicos.Remover(viewModel);
            if (!itemSelecionado.Equals(ListaBicos.ItemSelecionado.Numero))
            {
                ListaBicos.Posicionar(x => x.Numero.Equals(itemSelecionado));
            }
        }

        /// <summary>
        /// The loss check runs before the insert, so the list does not yet contain this fueling
        /// when it looks for others from the same tank. Duplicates by Id are ignored. The cursor
        /// jumps to the new top item unless the current item is checked.
        /// </summary>
        private void AdicionarAbastecimento(NovoAbastecimentoResponse abastecimento)
        {
            VerificarPerdaCombustivel(abastecimento.Abastecimento);
            ThreadPrincipal.Executar(() =>
            {
                if (Lista.Existe(x => x.Abastecimento.Id == abastecimento.Abastecimento.Id))
                {
                    return;
                }
                var viewModel = CriarAbastecimentoViewModel(abastecimento.Abastecimento, !abastecimento.Abastecimento.ImpressoComprovantePista);
                Lista.Inserir(0, viewModel);
                AdicionarListaBicos(viewModel);
                if (Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Selecionado)
                {
                    return;
                }
                Lista.PosicionarNoPrimeiro();
            });
        }

        /// <summary>
        /// Only under DadosSistema.IsPaf. A fueling without stock triggers a loss report unless the
        /// list already holds a no-stock fueling from the same tank. For example, the first such
        /// fueling on tank 2 prints, and later ones while it is still listed do not. The report
        /// goes through ExecutarAcaoDocumentoFechado, which does not queue.
        /// </summary>
        private void VerificarPerdaCombustivel(IAbastecimento abastecimento)
        {
            if (!DadosSistema.IsPaf)
            {
                return;
            }
            if (!abastecimento.TemEstoque)
            {
                if (!Lista.Existe(x => x.Abastecimento.NumeroDoTanque == abastecimento.NumeroDoTanque && !x.Abastecimento.TemEstoque))
                {
                    ExecutarAcaoDocumentoFechado(CriarAcao(() => ImprimirRelatorioGerencialPerdaCombustivel(abastecimento), "Imprimindo relatório de perda de combustível"));
                }
            }
        }

        /// <summary>
        /// Builds the loss report: a blank line, the title, a blank line, then the product code and
        /// description, and the tank with two digits. The volume is the stock quantity negated, so
        /// a stock of -12.5 prints 12.5, padded to five integer and three decimal digits.
        /// </summary>
        private void ImprimirRelatorioGerencialPerdaCombustivel(IAbastecimento abastecimento)
        {
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(abastecimento.IdProduto)) as ProdutoEmpresa;
            var l = new List<string>
            {
                string.Empty.PadRight(1),
                "PERDA DE COMBUSTÍVEIS",
                string.Empty.PadRight(1)
            };
            var produtoQuantidade = produtoEmpresa.Estoque.Quantidade * -1;
            l.Add($"{produtoEmpresa.ProdutoServico.CodigoInterno} {produtoEmpresa.ProdutoServico.Descricao}");
            l.Add($"#PE:TQ= {abastecimento.NumeroDoTanque.ToInt():00} VOL= {produtoQuantidade:00,000.000} {abastecimento.DescricaoProduto}");
            _emissorService.ImprimirRelatorioPerdaCombustivel(l);
        }

        /// <summary>
        /// Every view model gets the shared no-communication and continuity-break lists by
        /// reference, and its Selecionou event is wired here. The pista receipt is printed only
        /// when the fueling has a printer path and podeImprimir is true.
        /// </summary>
        private AbastecimentoViewModel CriarAbastecimentoViewModel(IAbastecimento abastecimento, bool podeImprimir)
        {
            var abastecimentoVewModel = new AbastecimentoViewModel(abastecimento, _semComunicacao, _quebrasContinuidadeEncerranteResponse, _produtoServicoEmpresaRepositoryRead, PerdaComunicacaoTotal, _emissorService, _frentistas);
            abastecimentoVewModel.Selecionou += AbastecimentoViewModelOnSelecionou;
            if (!abastecimento.CaminhoImpressoraPista.IsNullOrEmpty() & podeImprimir)
            {
                ImprimirAbastecimentoImpressoraPista(abastecimento);
            }
            return abastecimentoVewModel;
        }

        /// <summary>
        /// For emissors that are not an IEcfService, only the counter labels are refreshed. For an
        /// IEcfService, a warning is shown once more than three fuelings are checked, for example
        /// on the fourth; the item stays checked.
        /// </summary>
        private void AbastecimentoViewModelOnSelecionou(object sender, EventArgs eventArgs)
        {
            if (!(_emissorService is IEcfService))
            {
                RaisePropertyChanged(() => NumeroAbastecimentosToText);
                RaisePropertyChanged(() => NumeroAbastecimentosSelecionadosToText);
                return;
            }
            var numeroSelecionados = Lista.Itens.Where(x => x.Selecionado).ToListEmptyWhenNull().Count;
            if (numeroSelecionados > 3)
            {
                DialogoFactory.MostrarDialogoConfirma("Quantidade máxima de abastecimentos excedida!", false, HorizontalAlignment.Center);
            }
            return;
        }

        /// <summary>
        /// When the configuration disables pista receipts, the fueling is still marked as printed
        /// so it is not offered again. Otherwise a 58 mm roll uses the narrow layout and any other
        /// width uses the 79/80 mm one.
        /// </summary>
        private void ImprimirAbastecimentoImpressoraPista(IAbastecimento abastecimento)
        {
            if(!DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImprimirComprovanteAbastecimento)
            {
                _emissorService.AtualizarImpressoComprovanteAbastecimento(abastecimento);
                return;
            }
            IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm58
                ? (IRelatorio)new RelatorioAbastecimento79Mm80Mm(abastecimento, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                : new RelatorioAbastecimento56Mm57Mm58Mm(abastecimento, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
            _impressoraNaoFiscalService.Imprimir(relatorio, abastecimento.CaminhoImpressoraPista);
            _emissorService.AtualizarImpressoComprovanteAbastecimento(abastecimento);
        }

        /// <summary>
        /// Runs the action now when the document is closed; otherwise it is queued until the next
        /// closed state.
        /// </summary>
        private void ExecutarAcaoQuandoDocumentoFechado(BackgroundWorkerArgument backgroundWorkerArgument)
        {
            var documentoFechado = ExecutarAcaoDocumentoFechado(backgroundWorkerArgument);
            if (documentoFechado)
            {
                return;
            }
            AdicionarNaListaAcoesQuandoEstadoDocumentoFechado(new Acao(backgroundWorkerArgument));
        }

        /// <summary>
        /// Like the overload above, but a notification with the same nozzle and situation as one
        /// already queued is dropped, so repeated notices produce one report.
        /// </summary>
        private void ExecutarAcaoQuandoDocumentoFechado(BackgroundWorkerArgument backgroundWorkerArgument, NotificouSituacaoComunicacaoBicoResponse response)
        {
            var documentoFechado = ExecutarAcaoDocumentoFechado(backgroundWorkerArgument);
            if (documentoFechado)
            {
                return;
            }
            if(ObterNotificacaoComunicacaoAcao(response).IsNotNull())
            {
                return;
            }
            AdicionarNaListaAcoesQuandoEstadoDocumentoFechado(new NotificacaoComunicacaoAcao(backgroundWorkerArgument, response.BicoNoSoftware, response.Situacao));
        }

        /// <summary>
        /// The document counts as closed only when both the panel state and the emissor agree. The
        /// result is true whenever it is closed, including when the worker was busy and this action
        /// was not started.
        /// </summary>
        private bool ExecutarAcaoDocumentoFechado(BackgroundWorkerArgument backgroundWorkerArgument)
        {
            var documentoFechado = _seletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalFechado && _emissorService.VerificarDocumentoFiscalFechado();
            if (documentoFechado)
            {
                if (!_backgroundWorker.IsBusy)
                {
                    _backgroundWorker.RunWorkerAsync(backgroundWorkerArgument);
                }
            }
            return documentoFechado;
        }

        /// <summary>
        /// Adds the action and, on first use, subscribes to closed-state changes. On each closed
        /// event, a non-empty queue is snapshotted oldest first and cleared before the worker is
        /// started; an empty queue disposes the subscription and resets the field to null.
        /// </summary>
        private void AdicionarNaListaAcoesQuandoEstadoDocumentoFechado(Acao acao)
        {
            _acoesQuandoEstadoDocumentoFechado.Add(acao.Id, acao);
            if (_estadoDocumentoFechado.IsNotNull())
            {
                return;
            }
            _bwDocumentoFechado.DoWork += BwDocumentoFechadoOnDoWork;
            _bwDocumentoFechado.RunWorkerCompleted += BwDocumentoFechadoOnRunWorkerCompleted;
            _estadoDocumentoFechado = _seletorDireito.Get<PainelDocumentoFiscal>().WhenEstadoDocumentoFiscalChangedEvent.Where(x => x is DocumentoFiscalFechado).Subscribe(x => {
                if (!_acoesQuandoEstadoDocumentoFechado.Any())
                {
                    _estadoDocumentoFechado.Dispose();
                    _estadoDocumentoFechado = null;
                    return;
                }
                var argumentos = _acoesQuandoEstadoDocumentoFechado.OrderBy(item => item.Value.DataHora).Select(i => i.Value.Action).ToListEmptyWhenNull();
                _acoesQuandoEstadoDocumentoFechado.Clear();
                if (!_bwDocumentoFechado.IsBusy)
                {
                    _bwDocumentoFechado.RunWorkerAsync(argumentos);
                }
            });
        }


        /// <summary>
        /// Restores the panel message that was saved before the queued batch ran, then displays any
        /// error from the batch.
        /// </summary>
        private void BwDocumentoFechadoOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            if (!String.IsNullOrWhiteSpace(runWorkerCompletedEventArgs.Result.ToString()))
            {
                LoaderProcessoService.EsconderLoader();
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(runWorkerCompletedEventArgs.Result.ToString()));
            }
            runWorkerCompletedEventArgs.Error?.ShowLastException();
        }

        /// <summary>
        /// Runs the queued actions in order, saving the panel text before the first one. An
        /// exception stops the remaining actions and surfaces through the completion's Error.
        /// </summary>
        private void BwDocumentoFechadoOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            var backgroundWorkerArguments = (IEnumerable<BackgroundWorkerArgument>)doWorkEventArgs.Argument;
            if (backgroundWorkerArguments.IsNull())
            {
                return;
            }
            doWorkEventArgs.Result = _seletorDireito.Get<IPainelMensagem>().Informacao;
            foreach (var backgroundWorkerArgument in backgroundWorkerArguments)
            {
                if (!String.IsNullOrWhiteSpace(backgroundWorkerArgument.Message))
                {
                    LoaderProcessoService.MostrarLoader(backgroundWorkerArgument.Message);
                    ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagem(backgroundWorkerArgument.Message));
                }
                backgroundWorkerArgument.Action();
            }
        }

        /// <summary>
        /// Each removal is marshalled to the UI thread separately. Ids that are no longer listed
        /// are skipped. The handler is detached before removal, and the nozzle entry goes once its
        /// last fueling is gone.
        /// </summary>
        private void RemoverAbastecimentos(IEnumerable<IAbastecimento> response)
        {
            foreach (var abastecimento in response)
            {
                ThreadPrincipal.Executar(() =>
                {
                    var viewModel = Lista.Itens.FirstOrDefault(x => x.Abastecimento.Id == abastecimento.Id);
                    if (viewModel.IsNull())
                    {
                        return;
                    }
                    viewModel.Selecionou -= AbastecimentoViewModelOnSelecionou;
                    Lista.Remover(viewModel);
                    RemoverListaBicos(viewModel.Abastecimento);
                });
            }
        }

        #endregion
        #region Folha, cupom ou relatório gerencial assinado digitalmente

        /// <summary>
        /// Only for an IEcfService. Nozzle notifications are recorded every time, but only the
        /// first total loss is persisted and reported: while a record exists, later loss messages
        /// stop after recording.
        /// </summary>
        private void NotificarPerdaComunicacaoTotal(PerdeuComunicacaoTotalResponse obj)
        {
            if (!_emissorService.Is<IEcfService>())
            {
                return;
            }
            AdicionarNotificacoes(obj.Notificacoes.ToArray());
            if (PerdaComunicacaoTotal.IsNotNull())
            {
                return;
            }
            PerdaComunicacaoTotal = new PerdaComunicacaoTotal(DateTime.Now);
            _perdaComunicacaoRepositoryWrite.Add(PerdaComunicacaoTotal);
            ExecutarAcaoQuandoDocumentoFechado(CriarAcaoImprimirPerdaComunicacao(obj.Notificacoes.ToArray()));
        }

        /// <summary>
        /// Each nozzle line holds the nozzle in two digits, the encerrante with seven integer and
        /// three decimal digits, and the loss time. Focus then returns to the document panel's
        /// information field.
        /// </summary>
        private void ImprimirRelatorioGerencialPerdaComunicacao(params NotificouSituacaoComunicacaoBicoResponse[] lista)
        {
            var linhas = new List<string>
            {
                string.Empty.PadRight(1),
                "ALERTA: PERDA DE COMUNICACAO",
                string.Empty.PadRight(1)
            };
            linhas.AddRange(lista.Select(x => String.Format("#PC:B{0:00} EF{1:0000000.000} ITPC:{2:dd/MM/yyyy HH:mm:ss}", x.BicoNoSoftware, x.Encerrante, x.DataHora)));
            _emissorService.ImprimirRelatorioPerdaComunicacao(linhas);
            _seletorDireito.Get<PainelDocumentoFiscal>()?.Informacao.ControlarFoco();

        }

        private void AdicionarNotificacoes(params NotificouSituacaoComunicacaoBicoResponse[] lista)
        {
            foreach (NotificouSituacaoComunicacaoBicoResponse notificouSituacaoComunicacaoBicoResponse in lista)
            {
                AdicionarNotificaoComunicacao(notificouSituacaoComunicacaoBicoResponse);
            }
        }

        /// <summary>
        /// Tracking applies only when the emissor type is FolhaDeCheque. A loss adds the nozzle if
        /// it is absent and a return removes it, so a nozzle reported lost twice has one entry.
        /// Subscribers are then told whether any nozzle is still without communication.
        /// </summary>
        private void AdicionarNotificaoComunicacao(NotificouSituacaoComunicacaoBicoResponse notificouSituacaoComunicacaoBicoResponse)
        {
            if (_emissorService.Tipo != TipoMovimentacao.FolhaDeCheque)
            {
                return;
            }
            if (notificouSituacaoComunicacaoBicoResponse.Situacao == SituacaoComunicacaoConcentrador.PerdaComunicacao &&
                _semComunicacao.All(x => x.BicoNoSoftware != notificouSituacaoComunicacaoBicoResponse.BicoNoSoftware))
            {
                _semComunicacao.Add(notificouSituacaoComunicacaoBicoResponse);
            }
            else if (notificouSituacaoComunicacaoBicoResponse.Situacao == SituacaoComunicacaoConcentrador.RetornoComunicacao &&
                     _semComunicacao.Any(x => x.BicoNoSoftware == notificouSituacaoComunicacaoBicoResponse.BicoNoSoftware))
            {
                _semComunicacao.Remove(_semComunicacao.FirstOrDefault(x => x.BicoNoSoftware == notificouSituacaoComunicacaoBicoResponse.BicoNoSoftware));
            }
            OnHabilitouNotaManualEvent(_semComunicacao.Any());
        }

        /// <summary>
        /// Only for an IEcfService. If no total loss is stored there is nothing to close; otherwise
        /// the record is cleared in memory and in the repository, and a return report is printed or
        /// queued.
        /// </summary>
        private void NotificarRetornoComunicacaoTotal(RetornouComunicacaoTotalResponse obj)
        {
            if (!_emissorService.Is<IEcfService>())
            {
                return;
            }
            AdicionarNotificacoes(obj.Notificacoes.ToArray());
            if (PerdaComunicacaoTotal.IsNull())
            {
                return;
            }
            PerdaComunicacaoTotal = null;
            _perdaComunicacaoRepositoryWrite.DeleteAll();
            ExecutarAcaoQuandoDocumentoFechado(CriarAcaoImprimirRetornoComunicacao(obj.Notificacoes.ToArray()));
        }

        /// <summary>
        /// After printing the return report and restoring focus, emits the stored manual notes of
        /// exactly the nozzles listed in this report.
        /// </summary>
        private void ImprimirRelatorioGerencialRetornoComunicacao(params NotificouSituacaoComunicacaoBicoResponse[] lista)
        {
            var linhas = new List<string>
            {
                string.Empty.PadRight(1),
                "ALERTA: RETORNO DE COMUNICACAO",
                string.Empty.PadRight(1)
            };
            linhas.AddRange(lista.Select(notificacao => $"#RC:B{notificacao.BicoNoSoftware:00} EI{notificacao.Encerrante:0000000.000} ITRC:{notificacao.DataHora:dd/MM/yyyy HH:mm:ss}"));
            _emissorService.ImprimirRelatorioRetornoComunicacao(linhas);
            _seletorDireito.Get<PainelDocumentoFiscal>()?.Informacao.ControlarFoco();
            EmitirCuponsFiscaisNotasManuaisContingencia(lista);
        }

        /// <summary>
        /// For each nozzle that came back, emits the pending manual notes whose BicoNoSoftware
        /// matches that nozzle.
        /// </summary>
        private void EmitirCuponsFiscaisNotasManuaisContingencia(IEnumerable<NotificouSituacaoComunicacaoBicoResponse> lista)
        {
            var notasManuaisPendentes = _preDocumentoFiscalNotaManualPostoRepositoryRead.Find(EntityBaseSpecification<PreDocumentoFiscalNotaManualPosto>.All());
            if (!notasManuaisPendentes.Any())
            {
                return;
            }
            foreach (var informacaoComunicacaoResponse in lista)
            {
                var notaManualPostoInutilizadasNoBico = notasManuaisPendentes.Where(x => x.BicoNoSoftware == informacaoComunicacaoResponse.BicoNoSoftware).ToListEmptyWhenNull();
                EmitirCuponsFiscaisPreDocumentoFiscalNotaManualPosto(notaManualPostoInutilizadasNoBico);
            }
        }

        /// <summary>
        /// Only for an IEcfService. While a total loss is stored, per-nozzle reports are
        /// suppressed, though the nozzle state is still tracked. Otherwise the report type follows
        /// the situation, and the report runs now or is queued without duplicates.
        /// </summary>
        private void NotificarSituacaoComunicacaoBico(NotificouSituacaoComunicacaoBicoResponse obj)
        {
            if (!_emissorService.Is<IEcfService>())
            {
                return;
            }
            AdicionarNotificacoes(obj);
            if(PerdaComunicacaoTotal.IsNotNull())
            {
                return;
            }
            var backgroundWorkerArgument = obj.Situacao == SituacaoComunicacaoConcentrador.PerdaComunicacao
                    ? CriarAcaoImprimirPerdaComunicacao(obj)
                    : CriarAcaoImprimirRetornoComunicacao(obj);
            ExecutarAcaoQuandoDocumentoFechado(backgroundWorkerArgument, obj);
        }

        private BackgroundWorkerArgument CriarAcaoImprimirPerdaComunicacao(params NotificouSituacaoComunicacaoBicoResponse[] lista)
        {
           return CriarAcao(() => ImprimirRelatorioGerencialPerdaComunicacao(lista), "Imprimindo relatório perda de comunicação");
        }

        private BackgroundWorkerArgument CriarAcaoImprimirRetornoComunicacao(params NotificouSituacaoComunicacaoBicoResponse[] lista)
        {
            return CriarAcao(() => ImprimirRelatorioGerencialRetornoComunicacao(lista), "Imprimindo relatório retorno de comunicação");
        }

        /// <summary>
        /// Looks up a queued notification by the nozzle number followed by the situation's
        /// description; it returns null when none is queued or the entry is not a
        /// NotificacaoComunicacaoAcao.
        /// </summary>
        private NotificacaoComunicacaoAcao ObterNotificacaoComunicacaoAcao(NotificouSituacaoComunicacaoBicoResponse response)
        {
            var chave = response.BicoNoSoftware + response.Situacao.RetornarDescricao();
            _acoesQuandoEstadoDocumentoFechado.TryGetValue(chave, out var notificacao);
            return notificacao as NotificacaoComunicacaoAcao;
        }

        #endregion

        #region Quebra continuidade encerrante

        /// <summary>
        /// Keeps one break per IdBico, so a repeated message for the same nozzle is ignored. Focus
        /// then returns to the document panel.
        /// </summary>
        private void OnRecebeuQuebraContinuidadeEncerrante(QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerrante)
        {
            if (!_quebrasContinuidadeEncerranteResponse.Exists(a => a.IdBico == quebraContinuidadeEncerrante.IdBico))
            {
                _quebrasContinuidadeEncerranteResponse.Add(quebraContinuidadeEncerrante);
            }
            _seletorDireito.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }


        /// <summary>
        /// Removes the break for that nozzle. When none exists, FirstOrDefault yields null and
        /// Remove changes nothing.
        /// </summary>
        private void OnRemoveuQuebraContinuidadeEncerrante(RemoverQuebraContinuidadeEncerranteResponse removerQuebraContinuidadeEncerrante)
        {
            var quebraEncerrante = _quebrasContinuidadeEncerranteResponse.FirstOrDefault(a => a.IdBico == removerQuebraContinuidadeEncerrante.IdBico);
            _quebrasContinuidadeEncerranteResponse.Remove(quebraEncerrante);
            _seletorDireito.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }

        /// <summary>
        /// For each manual note, builds a fuel item from its fueling, creates a pre-document for
        /// the session's company numbered with the note's number, and emits it at once. A remaining
        /// volume is then emitted as a separate coupon. All of this runs only if the document is
        /// closed right now.
        /// </summary>
        private void ProcessarRegistroNotaManualQuebraContinuidadeEncerrante(RegistroNotaManualQuebraContinuidadeEncerrante obj)
        {
            var backgroundWorkerArgument = CriarAcao(() =>
            {
                var emitente = _pessoaRepositoryRead.GetById(ObjectId.Parse(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id));
                foreach (var notaManual in obj.NotasManuaisAbastecimentos)
                {
                    var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(notaManual.Abastecimento.IdProduto));
                    var itemDocumentoFiscal = FluentFactory<ItemDocumentoFiscalFactory>.Init().ComProdutoServicoLocal(FluentFactory<ProdutoServicoLocalFactory>.Init().ComProdutoServicoEmpresa(produtoServicoEmpresa).Criar()).ComAbastecimento(notaManual.Abastecimento).Criar() as ItemDocumentoFiscalCombustivel;
                    var preDocumentoFiscal = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, _emissorService, _sessaoService, new List<ItemDocumentoFiscal> { itemDocumentoFiscal }, emitente);
                    preDocumentoFiscal.SetarNumero(notaManual.NumeroNotaFiscal);
                    var preDocumentoNotaManual = new PreDocumentoFiscalNotaManualPosto(preDocumentoFiscal);
                    EmitirCuponsFiscaisPreDocumentoFiscalNotaManualPosto(new List<PreDocumentoFiscalNotaManualPosto> { preDocumentoNotaManual});
                }
                if (obj.AbastecimentoRemanescente.IsNull())
                {
                    return;
                }
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelMensagem>().AlterarMensagemTimerComRetornoDaMensagemAnterior("Imprimindo cupom fiscal volume remanescente", 5));
                _emissorService.EmitirDocumentoFiscalAbastecimentos(obj.AbastecimentoRemanescente);
            });
            ExecutarAcaoDocumentoFechado(backgroundWorkerArgument);
        }

        /// <summary>
        /// Builds the discontinuity report from the break and the operator's reason, justification
        /// and measures taken. Under DadosSistema.IsPaf a line with the nozzle in two digits and
        /// the initial and final encerrantes is appended. It prints only if the document is closed
        /// now.
        /// </summary>
        private void ProcessarRegistroDescontinuidadeEncerrante(RegistroDescontinuidadeEncerrante registroDescontinuidadeEncerrante)
        {
            var linhas = new List<string>
            {
                "DESCONTINUIDADE DE ENCERRANTES",
                string.Empty.PadRight(1),
                String.Format("Número da Bomba: {0}", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.NumeroBomba),
                String.Format("Número do Bico: {0}", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.NumeroBico),
                String.Format("Data ocorrência: {0:dd/MM/yyyy}", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.DataHora),
                String.Format("Hora da ocorrência: {0:HH:mm:ss}", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.DataHora),
                String.Format("Motivo da ocorrência: {0}", registroDescontinuidadeEncerrante.DescontinuidadeEncerranteDto.MotivoDescontinuidade.RetornarDescricao()),
                String.Format("Justificativa: {0}", registroDescontinuidadeEncerrante.DescontinuidadeEncerranteDto.Justificativa),
                String.Format("Medidas adotadas: {0}", registroDescontinuidadeEncerrante.DescontinuidadeEncerranteDto.MedidasAdotadas)
            };
            if (DadosSistema.IsPaf)
            {
                linhas.Add(string.Format("#DE:B{0} ", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.NumeroBico.ToStringLeftZero(2)) +
                                        String.Format("EI{0:0000000.000} ", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.EncerranteInicial) +
                                        String.Format("EF{0:0000000.000}", registroDescontinuidadeEncerrante.QuebraContinuidadeEncerranteResponse.EncerranteFinal));
            }
            ExecutarAcaoDocumentoFechado(CriarAcao(() => _emissorService.ImprimirRelatorioDescontinuidadeEncerrante(linhas), "Imprimindo relatório de descontinuidade de encerrantes"));
        }

        /// <summary>
        /// Only for an IEcfService. Bills every listed fueling of that nozzle on a new thread while
        /// a loader is shown. The finally block hides the loader even when there is nothing to
        /// bill, and errors are shown on the UI thread.
        /// </summary>
        private void ProcessarAntesRegistrarDescontinuidadeEncerrante(AntesRegistrarDescontinuidadeEncerrante obj)
        {
            if (!_emissorService.Is<IEcfService>())
            {
                return;
            }
            LoaderProcessoService.MostrarLoader(string.Format("Faturando abastecimentos do bico {0}.", obj.NumeroBico));
            var thread = new Thread(() =>
            {
                try
                {
                    var abastecimentos = Lista.Itens.Where(a => a.Abastecimento.NumeroDoBicoNoSoftware == obj.NumeroBico).Select(x => x.Abastecimento).ToListEmptyWhenNull();
                    if (!abastecimentos.Any())
                    {
                        return;
                    }
                    _emissorService.EmitirDocumentoFiscalAbastecimentos(abastecimentos.ToArray());
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => e.ShowLastException());
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            });
            thread.Start();
        }
        #endregion

        #region Comandos

        /// <summary>
        /// The body is scheduled on the current synchronization context, so it must be started from
        /// the UI thread. If the document cannot be opened, nothing happens. Only the fuelings the
        /// document actually emitted are marked as sold and removed from the list.
        /// </summary>
        public Task ImportarAbastecimentos()
        {
            return Task.Factory
                .StartNew(() =>
                {
                    if (!_seletorDireito.Get<PainelDocumentoFiscal>().AbrirDocumentoFiscalPostoCombustivel())
                    {
                        return;
                    }
                    var abastecimentos = Lista.Itens.Where(x => x.Selecionado).Select(x => x.Abastecimento).ToListEmptyWhenNull();
                    if (_semComunicacaoServidor)
                    {
                        return;
                    }
                    var emitidos = _seletorDireito.Get<PainelDocumentoFiscal>().EmitirAbastecimentos(abastecimentos);
                    TodosSelecionados = false;
                    _emissorService.AtualizarStatusAbastecimentoVendidos(emitidos);
                    _eventPublisher.Publish(new RemoverAbastecimentosRequest(emitidos));
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Rules for an IEcfService: the journey must be open and at most three fuel items may be
        /// in the document plus checked. When a vehicle observation is among the promotional
        /// messages, only one is allowed. Example: 2 checked plus 2 already in the document gives
        /// 4, which is refused.
        /// </summary>
        private bool PodeImportarAbastecimentos()
        {
            var estadoDocumentoFiscal = _seletorDireito.Get<PainelDocumentoFiscal>()?.Estado;
            if (estadoDocumentoFiscal.IsNull() || estadoDocumentoFiscal.Is<DocumentoFiscalBloqueado>() || estadoDocumentoFiscal.Is<DocumentoFiscalCarregando>() || estadoDocumentoFiscal.Is<DocumentoFiscalEmissorEmErro>())
            {
                return false;
            }
            if (_semComunicacaoPostoService || _semComunicacaoServidor)
            {
                return false;
            }
            if (!(_emissorService is IEcfService))
            {
                return Lista.Itens.Any(x => x.Selecionado);
            }
            if (!_jornadaFiscalAberta)
            {
                return false;
            }
            var imprimeObservaoPostoMensagemPromocional = _seletorDireito.Get<PainelTotalizacaoBase>().MensagensPromocionais.Any(x => x is ObservacaoPostoMensagemPromocional);
            var numeroItensCupomFiscal = _seletorDireito.Get<PainelDocumentoFiscal>().Lista.Itens.OfType<ItemDocumentoFiscalCombustivel>().Count();
            var numeroDeAbastecimentosMarcados = Lista.Itens.Count(x => x.Selecionado);
            if (imprimeObservaoPostoMensagemPromocional && numeroDeAbastecimentosMarcados + numeroItensCupomFiscal > 1)
            {
                return false;
            }
            return Lista.Itens.Any(x => x.Selecionado) && !(numeroDeAbastecimentosMarcados + numeroItensCupomFiscal > 3);
        }

        /// <summary>
        /// Asks for confirmation first. The checked fuelings are deleted through the emissor and a
        /// removal request is published for the same set.
        /// </summary>
        private Task ExcluirAbastecimentos()
        {
            return Task.Factory
                .StartNew(() =>
                {
                    var result = DialogoFactory.MostrarDialogoSimNao("Atenção! Este processo é irreversível. Deseja continuar?");
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                    var abastecimentos = Lista.Itens.Where(x => x.Selecionado).Select(x => x.Abastecimento).ToListEmptyWhenNull();
                    if (_semComunicacaoServidor)
                    {
                        return;
                    }
                    _emissorService.ExcluirAbastecimentos(abastecimentos);
                    _eventPublisher.Publish(new RemoverAbastecimentosRequest(abastecimentos));
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Outside DadosSistema.IsPaf a permission is required. The whole checked set must be
        /// manual fuelings, both services must be reachable, and an IEcfService also needs an open
        /// journey.
        /// </summary>
        private bool PodeExcluirAbastecimentos()
        {
            if (!DadosSistema.IsPaf && !DadosSistema.VerificarPermissao<PontoDeVenda, PermitirExcluirAbastecimentoManual>())
            {
                return false;
            }
            var estadoDocumentoFiscal = _seletorDireito.Get<PainelDocumentoFiscal>()?.Estado;
            if (estadoDocumentoFiscal.IsNull() || estadoDocumentoFiscal.Is<DocumentoFiscalBloqueado>() || estadoDocumentoFiscal.Is<DocumentoFiscalCarregando>() || estadoDocumentoFiscal.Is<DocumentoFiscalEmissorEmErro>())
            {
                return false;
            }
            if (Lista.Itens.Where(x => x.Selecionado).Select(x => x.Abastecimento).ToListEmptyWhenNull().Any(x => !x.Manual))
            {
                return false;
            }
            if (_semComunicacaoPostoService || _semComunicacaoServidor)
            {
                return false;
            }
            if (!(_emissorService is IEcfService))
            {
                return Lista.Itens.Any(x => x.Selecionado);
            }
            return _jornadaFiscalAberta && Lista.Itens.Any(x => x.Selecionado);
        }

        /// <summary>
        /// A null authorization means permission was denied. During a total loss the manual
        /// calibration panel opens with the offline nozzles; otherwise the checked fuelings are
        /// printed as calibrations, marked on the server and removed from the list.
        /// </summary>
        private void RegistrarAfericao()
        {
            try
            {
                var result = DialogoFactory.MostrarDialogoSimNao("Registrar aferição?");
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
                var autorizacaoDto = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirRegistrarAfericao>();
                if (autorizacaoDto.IsNull())
                {
                    return;
                }
                _seletorDireito.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);
                if (PerdaComunicacaoTotal.IsNotNull())
                {
                    _seletorDireito.Get<PainelAfericaoManual>().SetarNotificacoesSemComunicacao(_semComunicacao);
                    _seletorDireito.Selecionar<PainelAfericaoManual>();
                    return;
                }
                var abastecimentos = Lista.Itens.Where(x => x.Selecionado).Select(a => a.Abastecimento).ToListEmptyWhenNull();
                ImprimirRelatorioAfericoes(abastecimentos.ToArray());
                _service.Canal<IPostoCombustivelModuleService>(service => service.AtualizarStatusAbastecimentosAfericao(abastecimentos.Select(a => a.Id)));
                _eventPublisher.Publish(new RemoverAbastecimentosRequest(abastecimentos));
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }
        /// <summary>
        /// Line width is 32 characters on a 58 mm roll and 42 otherwise. Example at 42, outside
        /// DadosSistema.IsPaf: "12 - DIESEL" (11 characters) plus a 16-character date fits, so it
        /// is padded to 26 and followed by the date. Under DadosSistema.IsPaf the date is omitted
        /// and tagged #AB lines follow, sorted by nozzle.
        /// </summary>
        public void ImprimirRelatorioAfericoes(params IAbastecimento[] abastecimentos)
        {
            var impresso = new List<string>
            {
                " ",
                "AFERICAO DE BICO",
                " "
            };

            var tamanhoLinha = DadosSistema.TamanhoBobina == TamanhoBobina.Mm58 ? 32 : 42;

            var linha = DadosSistema.IsPaf ? "" : "DATA/HORA";

            var titulo = "CODIGO - DESCRICAO".PadRight(tamanhoLinha - linha.Length, ' ');
            if (titulo.Length + linha.Length <= tamanhoLinha)
            {
                impresso.Add($"{titulo}{linha}");
            }
            else
            {
                impresso.Add(titulo);
                if (!DadosSistema.IsPaf)
                {
                    impresso.Add(linha.PadLeft(tamanhoLinha));

                }
            }
            impresso.Add("".PadRight(tamanhoLinha, '-'));
            foreach (var a in abastecimentos)
            {

                var produto = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(a.IdProduto));
                var inicio = DadosSistema.IsPaf ? "" : $"{a.DataHora:dd/MM/yyyy HH:mm}";
                var descricao = $"{produto.ProdutoServico.CodigoInterno} - {a.DescricaoProduto}";

                // When description and date do not fit together, the description is cut to the
                // line width and the date goes right-aligned on its own line.
                if (inicio.Length + descricao.Length <= tamanhoLinha)
                {
                    impresso.Add($"{descricao.PadRight(tamanhoLinha - inicio.Length)}{inicio}");
                }
                else
                {
                    impresso.Add(descricao.CopiarTexto(tamanhoLinha));
                    impresso.Add(inicio.PadLeft(tamanhoLinha, ' '));
                }
                if (!DadosSistema.IsPaf)
                    impresso.Add($"B{a.NumeroDoBicoNoSoftware:00} EI{a.EncerranteInicial:0000000.000} EF{a.EncerranteFinal:0000000.000} V{a.Litros:0.000}");
                impresso.Add("".PadRight(tamanhoLinha, '.'));
            }

            if (DadosSistema.IsPaf)
            {
                impresso.Add("".PadRight(tamanhoLinha, '-'));
                impresso.AddRange(abastecimentos.OrderBy(x => x.NumeroDoBicoNoSoftware).Select(afericao => $"#AB:B{afericao.NumeroDoBicoNoSoftware:00} EI{afericao.EncerranteInicial:0000000.000} EF{afericao.EncerranteFinal:0000000.000} V{afericao.Litros:0.000}"));
            }
            impresso.Add(" ");
            ExecutarAcaoDocumentoFechado(CriarAcao(() => _emissorService.ImprimirRelatorioAfericoes(impresso), "Imprimindo relatório de aferições"));
        }
        /// <summary>
        /// Needs a closed document and either checked fuelings or a stored total loss. The command
        /// is never available with an INotaManualService emissor.
        /// </summary>
        private bool PodeRegistrarAfericao()
        {
            var documentoFiscalFechado = (_seletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalFechado);
            if (!((Lista.Itens.Any(x => x.Selecionado) || PerdaComunicacaoTotal.IsNotNull()) && documentoFiscalFechado))
            {
                return false;
            }
            return !(_emissorService is INotaManualService);
        }

        /// <summary>
        /// Sends the server's price per nozzle to the concentrator through the event publisher. The
        /// timed check passes false, so only the manual command shows the dialog.
        /// </summary>
        private void AtualizarPrecos(bool mostrarDialogoConfirma = true)
        {
            try
            {
                var precos = _service.Canal<IBicoModuleService, IEnumerable<KeyValuePair<string, decimal>>>(x => x.ObterPrecosBicos());
                _eventPublisher.Publish(new AtualizarPrecosRequest(precos));
                if (mostrarDialogoConfirma)
                {
                    DialogoFactory.MostrarDialogoConfirma("Atualização de preços enviada para o concentrador!", false, HorizontalAlignment.Center);
                }
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        /// <summary>
        /// With an IEcfService, vehicle data can be added only while the open document holds at
        /// most one fuel item. Other emissors only need an open document.
        /// </summary>
        private bool PodeAdicionarDadosVeiculo()
        {
            if (_emissorService is IEcfService)
            {
                return _seletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalAberto && _seletorDireito.Get<PainelDocumentoFiscal>().Lista.Itens.OfType<ItemDocumentoFiscalCombustivel>().Count() <= 1;
            }
            return _seletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalAberto;
        }

        /// <summary>
        /// Hands the left selector to the status panel before switching to it.
        /// </summary>
        private void AbrirStatusBicos()
        {
            _seletorEsquerdo.Get<PainelEsquerdoBicos>().ComSeletor(_seletorEsquerdo);
            _seletorEsquerdo.Selecionar<PainelEsquerdoBicos>();
        }

        private bool PodeAbrirStatusBicos()
        {
            return !_semComunicacaoPostoService;
        }

        private void AbrirStatusTanques()
        {
            _seletorEsquerdo.Get<PainelEsquerdoTanques>().ComSeletor(_seletorEsquerdo);
            _seletorEsquerdo.Selecionar<PainelEsquerdoTanques>();
        }

        private bool PodeAbrirStatusTanques()
        {
            return !_semComunicacaoPostoService;
        }

        /// <summary>
        /// The emissor type picks the registration panel: one for an IEcfService, one for a manual
        /// note, and the electronic one otherwise.
        /// </summary>
        private void RegistrarAbastecimentoManual()
        {
            if (_emissorService is IEcfService)
            {
                _seletorDireito.Selecionar<PainelRegistroAbastecimentoDocumentoFiscalManual>();
                return;
            }
            if (_emissorService is INotaManualService)
            {
                _seletorDireito.Selecionar<PainelRegistroAbastecimentoNotaFiscalManual>();
                return;
            }
            _seletorDireito.Selecionar<PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual>();
        }

        /// <summary>
        /// Outside DadosSistema.IsPaf, any usable document state is enough. Under
        /// DadosSistema.IsPaf the document must be closed and either the emissor is an
        /// INotaManualService or a stored loss is still before the ToFinalDia value of the day
        /// after the loss. Example: a loss on the 10th allows it until that end of the 11th.
        /// </summary>
        private bool PodeRegistrarAbastecimentoManual()
        {
            if (!DadosSistema.IsPaf && !DadosSistema.VerificarPermissao<PontoDeVenda, PermitirRegistroAbastecimentoManualPontoDeVenda>())
            {
                return false;
            }
            var estadoDocumentoFiscal = _seletorDireito.Get<PainelDocumentoFiscal>()?.Estado;
            if (estadoDocumentoFiscal.IsNull() || estadoDocumentoFiscal.Is<DocumentoFiscalBloqueado>() || estadoDocumentoFiscal.Is<DocumentoFiscalCarregando>() || estadoDocumentoFiscal.Is<DocumentoFiscalEmissorEmErro>())
            {
                return false;
            }
            if ((!(PerdaComunicacaoTotal.IsNotNull() && DateTime.Now < PerdaComunicacaoTotal.DataHoraPerdaComunicacao.AddDays(1).ToFinalDia()) && !(_emissorService is INotaManualService)) || !(_seletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalFechado))
            {
                return !DadosSistema.IsPaf;
            }
            return true;
        }

        /// <summary>
        /// Only the first pending break is handed to the panel; the others wait for later runs.
        /// </summary>
        private void RegistrarQuebraContinuidadeEncerrante()
        {
            _seletorDireito.Get<PainelQuebraContinuidadeEncerrante>().SetarQuebraContinuidadeEncerrante(_quebrasContinuidadeEncerranteResponse.FirstOrDefault());
            _seletorDireito.Selecionar<PainelQuebraContinuidadeEncerrante>();
        }

        /// <summary>
        /// Requires a pending break, the document panel currently shown on the right and an open
        /// fiscal journey.
        /// </summary>
        private bool PodeRegistrarQuebraContinuidadeEncerrante()
        {
            return _quebrasContinuidadeEncerranteResponse.Any() && _seletorDireito.Painel.Is<PainelDocumentoFiscal>() && _jornadaFiscalAberta;

        }
        /// <summary>
        /// Acts on the item under the cursor, refreshes the counters and returns focus to the list.
        /// </summary>
        private void Selecionar()
        {
            Lista.ItemSelecionado.Selecionar();
            RaisePropertyChanged(() => NumeroAbastecimentosToText);
            RaisePropertyChanged(() => NumeroAbastecimentosSelecionadosToText);
            RecuperarFoco();
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Non-null while a total communication loss is active; kept in step with the repository
        /// record.
        /// </summary>
        public PerdaComunicacaoTotal PerdaComunicacaoTotal
        {
            get => GetProperty(() => PerdaComunicacaoTotal);
            set => SetProperty(() => PerdaComunicacaoTotal, value);
        }


        /// <summary>
        /// Remaining-volume fuelings are always returned. All listed fuelings are added, oldest
        /// first, only when the server's VerificarUltimaEcfReducaoZEmpresa check for the movement
        /// date returns true. Union drops items that are equal.
        /// </summary>
        public IEnumerable<IAbastecimento> ObterAbastecimentosReducaoZ()
        {
            var abastecimentosVolumeRemanescente = ObterAbastecimentosVolumeRemanescente().ToListEmptyWhenNull();
            if (!_service.Canal<IPessoaModuleService, bool>(x => x.VerificarUltimaEcfReducaoZEmpresa(_emissorService.RetornarDataMovimento())))
            {
                return abastecimentosVolumeRemanescente;
            }
            return Lista.Itens.Select(x => x.Abastecimento).OrderBy(x => x.DataHora).ToListEmptyWhenNull().Union(abastecimentosVolumeRemanescente).ToListEmptyWhenNull();
        }

        /// <summary>
        /// With no date given, default(DateTime) is sent to the server.
        /// </summary>
        private IEnumerable<IAbastecimento> ObterAbastecimentosVolumeRemanescente(DateTime data = default)
        {
            return AbastecimentoProjection.MorfarCollection(_service.Canal<IPostoCombustivelModuleService, IEnumerable<AbastecimentoDto>>(service => service.VerificarVolumeRemanescente(data)));
        }

        /// <summary>
        /// Returns listed fuelings dated before the movement date plus that date's remaining
        /// volume. For example, with movement date the 10th, a fueling from the 9th is included and
        /// one from the 10th is not. Any failure yields an empty sequence.
        /// </summary>
        public IEnumerable<IAbastecimento> ObterAbastecimentosPendentesPrimeiroCupomFiscal()
        {
            try
            {
                var data = _emissorService.RetornarDataMovimento();
                var abastecimentosVolumeRemanescente = ObterAbastecimentosVolumeRemanescente(data).ToListEmptyWhenNull();
                return Lista.Itens.Where(a => a.Abastecimento.DataHora.Date < data).Select(x => x.Abastecimento).OrderBy(x => x.DataHora).ToListEmptyWhenNull().Union(abastecimentosVolumeRemanescente).ToListEmptyWhenNull();
            }
            catch (Exception)
            {
                return Enumerable.Empty<IAbastecimento>();
            }
        }
        /// <summary>
        /// Covers every listed fueling, including ones hidden by the filter. An empty list yields
        /// the title and "Nenhum registro".
        /// </summary>
        public IEnumerable<string> ObterRelatorioAbastecimentosPendentes()
        {
            var linhas = new List<string> { "ABASTECIMENTOS PENDENTES" };
            var abastecimentos = Lista.Itens.Select(x => x.Abastecimento).ToListEmptyWhenNull();
            if (!abastecimentos.Any())
            {
                linhas.Add("Nenhum registro");
            }
            else
            {
                linhas.AddRange(abastecimentos.Select(a => $"#AP:B{a.NumeroDoBicoNoSoftware:00} EI{a.EncerranteInicial:0000000.000} EF{a.EncerranteFinal:0000000.000} V{a.Litros:0.000}"));
            }
            return linhas;
        }

        /// <summary>
        /// Returns nothing for an empty input. Otherwise, for each nozzle, CalculoTempo receives
        /// the hours elapsed since the loss; a loss 90 minutes ago passes 1.5.
        /// </summary>
        public IEnumerable<String> ObterRelatorioBicosSemComunicacao(IEnumerable<BicoSemComunicacao> bicos)
        {
            if(!bicos.Any())
            {
                return Enumerable.Empty<string>();
            }
            var lista = new List<String>
                        {
                            string.Empty.PadRight(1),
                            "ALERTA: SEM COMUNICAÇÃO",
                            string.Empty.PadRight(1)
                        };
            lista.AddRange(bicos.Select(bico =>
            {
                var calculo = new CalculoTempo((decimal)(DateTime.Now - bico.DataHoraPerda).TotalHours);
                return $"#SC:B{bico.BicoNoSoftware:00} ITPC:{bico.DataHoraPerda:dd/MM/yyyy HH:mm:ss} TEMPO:{calculo.TempoString}";
            }).ToList());
            return lista;
        }

        /// <summary>
        /// Returns the live shared list, so callers see later changes.
        /// </summary>
        public IEnumerable<NotificouSituacaoComunicacaoBicoResponse> ObterBicosSemComunicacao()
        {
            return _semComunicacao;
        }

        /// <summary>
        /// When the posto service is unreachable, the last status message is shown in a dialog
        /// before false is returned.
        /// </summary>
        public bool ComunicandoPostoService()
        {
            if (_semComunicacaoPostoService)
            {
                DialogoFactory.MostrarDialogoConfirma(Mensagem, false, HorizontalAlignment.Center);
            }
            return !_semComunicacaoPostoService;
        }

        public bool VerificarSemComunicacaoPostoService()
        {
            return !_semComunicacaoPostoService;
        }

        #endregion

        #region Propriedades implementadas

        #region Label

        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; protected set; }
        public Lista<AbastecimentoViewModel> Lista { get; protected set; } = new Lista<AbastecimentoViewModel>();
        public Lista<BicoViewModel> ListaBicos { get; protected set; } = new Lista<BicoViewModel>();
        public Lista<FrentistaViewModel> ListaFrentistas { get; protected set; } = new Lista<FrentistaViewModel>();
        /// <summary>
        /// Returns a new empty collection on each read.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>();
        public bool MostrarMensagem
        {
            get => GetProperty(() => MostrarMensagem);
            set => SetProperty(() => MostrarMensagem, value);
        }
        public bool MostrarListaBicosEFrentistas
        {
            get => GetProperty(() => MostrarListaBicosEFrentistas);
            set => SetProperty(() => MostrarListaBicosEFrentistas, value);
        }

        public string Mensagem
        {
            get => GetProperty(() => Mensagem);
            set => SetProperty(() => Mensagem, value);
        }

        #endregion    
        public void FecharMethod()
        {
        }
        /// <summary>
        /// Re-raises the visibility properties so a reloaded view picks up the current
        /// communication state.
        /// </summary>
        public void Load()
        {
            RaisePropertyChanged(() => MostrarMensagem);
            RaisePropertyChanged(() => MostrarListaBicosEFrentistas);
        }
        public bool CanFecharMethod()
        {
            return false;
        }
        public virtual void UnLoad()
        {
        }

        public virtual bool PodeVoltar()
        {
            return false;
        }

        /// <summary>
        /// Existing fueling view models get the new emissor too. The old journey subscription is
        /// disposed before subscribing to the new emissor, so only one source updates the flag.
        /// Document blocking is then re-applied for the new emissor.
        /// </summary>
        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _emissorService = modoFuncionamento.EmissorService;
            if (Lista != null  && Lista.Numero > 0)
            {
                foreach (var abastecimentoViewModel in Lista.Itens)
                {
                    abastecimentoViewModel.SetarEmissorService(_emissorService);
                } 
            }
            _seletorDireito = modoFuncionamento.SeletorDireito;
            _seletorEsquerdo = modoFuncionamento.SeletorEsquerdo;
            _emissorDisposable?.Dispose();
            _emissorDisposable = new CompositeDisposable
                                 {
                                     _emissorService.WhenAlterouEstadoJornadaFiscalAbertaEvent.Subscribe(jornadaFiscal =>
                                     {
                                         _jornadaFiscalAberta = jornadaFiscal;
                                         RaisePropertyChanged(() => CtrlQCommand);
                                     })
                                 };
            ControlarDocumentoFiscalBloqueadoSemComunicacaoServidor();
        }

        /// <summary>
        /// An IEcfService emissor is left alone here. For other emissors the document is blocked
        /// while the server is unreachable and unblocked when it returns.
        /// </summary>
        private void ControlarDocumentoFiscalBloqueadoSemComunicacaoServidor()
        {
            if (_emissorService.Is<IEcfService>())
            {
                return;
            }
            if (_semComunicacaoServidor)
            {
                _seletorDireito.Get<PainelDocumentoFiscal>()?.BloquearDocumentoFiscalSemComunicacaoServidor();
            }
            else
            {
                _seletorDireito.Get<PainelDocumentoFiscal>()?.DesbloquearDocumentoFiscal();
            }
        }

        #endregion

        #region IObservableCore

        /// <summary>
        /// Each subscriber attaches its own handler to the private event and receives only the bool
        /// payload.
        /// </summary>
        public IObservable<bool> WhenHabilitouNotaManualEvent => Observable.FromEventPattern<EventHandler<bool>, bool>(h => HabilitouNotaManualEvent += h, h => HabilitouNotaManualEvent -= h).Select(x => x.EventArgs);

        private event EventHandler<bool> HabilitouNotaManualEvent;
        protected virtual void OnHabilitouNotaManualEvent(bool e)
        {
            HabilitouNotaManualEvent?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Counts only visible items. Example: three visible totalling 150 give the count and the
        /// formatted total, while exactly one visible gives "1 abastecimento" with no total.
        /// </summary>
        public string NumeroAbastecimentosToText
        {
            get
            {
                if (!Lista.Itens.Any(x => x.VisivelNaTela))
                {
                    return "Nenhum abastecimento";
                }
                if (Lista.Itens.Count(x => x.VisivelNaTela) != 1)
                {
                    return $"{Lista.Itens.Count(x => x.VisivelNaTela)} abastecimentos no total de R$ {Lista.Itens.Where(x => x.VisivelNaTela).Sum(y => y.Abastecimento.ValorTotal).FormatarCampoValor(2, 0, false)}";
                }
                return "1 abastecimento";
            }
        }

        /// <summary>
        /// The empty check uses visibility but the counts use checked items, hidden ones included.
        /// Zero checked gives "0 selecionado(s)" with a total, because 0 is not 1.
        /// </summary>
        public string NumeroAbastecimentosSelecionadosToText
        {
            get
            {
                if (!Lista.Itens.Any(x => x.VisivelNaTela))
                {
                    return "Nenhum abastecimento";
                }
                if (Lista.Itens.Count(x => x.Selecionado) != 1)
                {
                    return $"{Lista.Itens.Count(x => x.Selecionado)} selecionado(s) no total de R$ {Lista.Itens.Where(x => x.Selecionado).Sum(y => y.Abastecimento.ValorTotal).FormatarCampoValor(2, 0, false)}";
                }
                return $"{Lista.Itens.Count(x => x.Selecionado)} selecionado";
            }
        }

        /// <summary>
        /// Only visible items change, so fuelings hidden by the filter keep their checked state.
        /// </summary>
        private void SelecionarTodos()
        {
            foreach (var viewModel in Lista.Itens.Where(x => x.VisivelNaTela))
            {
                viewModel.Selecionado = TodosSelecionados;
            }
        }

        public bool TodosSelecionados
        {
            get => GetProperty(() => TodosSelecionados);
            // SetProperty runs SelecionarTodos only when the value actually changes.
            set => SetProperty(() => TodosSelecionados, value, SelecionarTodos);
        }

        #region Comandos 

        /// <summary>
        /// Bound by the view and the ribbon. All of them are assigned in the constructor.
        /// </summary>
        public ICommand InsertCommand { get; set; }
        public ICommand CtrlAltXCommand { get; set; }
        public ICommand CtrlFCommand { get; set; }
        public ICommand CtrlF7Command { get; set; }
        public ICommand CtrlF8Command { get; set; }
        public ICommand CtrlF6Command { get; set; }
        public ICommand CtrlDCommand { get; set; }
        public ICommand CtrlNCommand { get; set; }
        public ICommand CtrlQCommand { get; set; }
        public ICommand CtrlSCommand { get; set; }
        public ICommand CtrlACommand { get; set; }
        public ICommand CtrlAltSCommand { get; set; }
        public ICommand SpaceCommand { get; set; }

        #endregion
    }
}
