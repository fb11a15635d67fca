/*
 * Builds the fiscal-document (sale) panel by storing its repositories and services and wiring them
 * to the panel's state. Events from the emitter service drive the `Estado` property through its
 * loading, open, closed, error, warning and blocked states, and most of these handlers run on the
 * dispatcher. Keyboard commands are then bound, and each is enabled according to `Estado`, the
 * offline flag `PdvEstadoOffline`, the registered panels and user permissions. A background worker
 * is started, and list, logon and company-switch events are hooked up. Last, the offline
 * point-of-sale status is checked against the server, with a fallback to the local offline
 * configuration.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Documentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Display.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Filters;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.ViewModels.Itens;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.Paineis.Base;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Enums;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Filtros;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Itens;
using Otus.Modulo.PontoDeVendas.Models;
using Otus.Modulo.PontoDeVendas.Services;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Concurrent;
using MelriRa.Application.Main.Filtros;
using MelriRa.Domain.Core.Aggregates;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Filtros;
using MelriRa.Infrastructure.Crosscutting.Criptografia.Extensions;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Farmacia;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Tef.Models;
using MongoDB.Bson;
using Otus.Infraestrutura.ViewModels.Paineis.Financeiro;
using Otus.Modulo.PontoDeVendas.Aggregates.FarmaciaLocal;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Atualizadores;
using Otus.Modulo.PontoDeVendas.Builders;
using Otus.Modulo.PontoDeVendas.ContratosWcfMvvmService.Servidores.Financeiro;
using Otus.Modulo.PontoDeVendas.ContratosWcfMvvmService.Servidores.Prescricao;
using Otus.Modulo.PontoDeVendas.Converters;
using Otus.Modulo.PontoDeVendas.Extensions;
using Otus.Modulo.PontoDeVendas.Interfaces.DtoWts;
using Otus.Modulo.PontoDeVendas.Interfaces.PainelDocumentoFiscal;
using Otus.Modulo.PontoDeVendas.Mappers;
using Otus.Modulo.PontoDeVendas.Models.ParametrosBancoLocal;
using Otus.Modulo.PontoDeVendas.Models.ParametrosSistemaLocal;
using Otus.Modulo.PontoDeVendas.Structs;
using Otus.Modulo.PontoDeVendas.Validators.DocumentoFiscal;
using Otus.Modulo.PontoDeVendas.Validators.DocumentoFiscal.Regras;
using Otus.Modulo.PontoDeVendas.ValueResolvers.Conversoes.IndicadorTransferenciaCreditoValueResolvers;
using Otus.Modulo.PontoDeVendas.ValueResolvers.DescontosRegras;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Configuracoes;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ConfiguracoesEspecificasPdv;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Modulos.CatalogoGrupoViewModelHelpers;
using Otus.Modulo.PontoDeVendas.Views.Janelas;
using MelriRa.Infrastructure.Crosscutting.DFe.Mdfe.Fabricas;
using MelriRa.Infrastructure.Crosscutting.Farmacias.Interop.Extensions.Enums;
using MelriRa.Infrastructure.Crosscutting.Module.Right.Farmacia;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Collections;
using Otus.Infraestrutura.ViewModels.Paineis;
using Otus.Modulo.PontoDeVendas.Aggregates.FarmaciaLocal.Enum;
using Otus.Modulo.PontoDeVendas.Aggregates.VendasPautadasLote;
using Otus.Modulo.PontoDeVendas.Aggregates.VendasPautadasLote.ModelosExemplos;
using Otus.Modulo.PontoDeVendas.Comparers;
using Otus.Modulo.PontoDeVendas.Extensions.FarmaciaLocal;
using Otus.Modulo.PontoDeVendas.Filtros.Converters.ValueConverters;
using Otus.Modulo.PontoDeVendas.Interfaces.Notas;
using Otus.Modulo.PontoDeVendas.Models.ParametrosSistemaLocal.Balanca;
using Otus.Modulo.PontoDeVendas.Services.Strategy;
using Otus.Modulo.PontoDeVendas.ViewModels.DadosCadastraisCliente;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ComandaEletronica.ContaComanda.MovimentarContaComanda.TipoVenda;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ComandaEletronica.ModoMaximizadoVendaComanda;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ComandaEletronica.ModoMaximizadoVendaComanda.ControlesModoMaximizadoVendaComanda;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.IntegracaoNfeIfood;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, Otus.Modulo.PontoDeVendas.Interfaces.IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        /// <summary>
        /// Only `seletorDireito` goes to the base panel; `seletorEsquerdo` is kept in
        /// `SeletorEsquerdo` and is used later to refresh the quick-menu panel when the company
        /// changes.
        /// </summary>
        public PainelDocumentoFiscal(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
            IRepositoryRead<PreDocumentoFiscal> preDocumentoFiscalRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead,
            ISessaoService sessaoService,
            IBalancaService balancaService,
            IEmissorService emissorService,
            IEventPublisher eventPublisher,
            Seletor<IPainel> seletorDireito,
            Seletor<IPainel> seletorEsquerdo,
            IWService service,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            ICardapioRepositoryRead cardapioRepositoryRead,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
            IRepositoryRead<Impressora> impressoraRepositoryRead,
            IFarmaciaService farmaciaService,
            IRepositoryBaseWrite<PreDocumentoFiscalPausado> preDocumentoFiscalPausadoRepositoryWrite
        ) : base(seletorDireito)
        {
            // The panel starts in the loading state. The emitter error handler relies on this:
            // with the fuel-station manual-note emitter, it moves only a still-loading panel to
            // closed.
            _estado = DocumentoFiscalCarregando.Criar();
            // `ConcurrentQueue` allows enqueue and dequeue from different threads. The
            // `BackgroundWorker` started near the end of this constructor runs its `DoWork`
            // handler on a thread-pool thread.
            _itens = new ConcurrentQueue<ItemDocumentoFiscal>();
            CardapioRepositoryRead = cardapioRepositoryRead;
            MenuRapidoRepositoryRead = menuRapidoRepositoryRead;
            ImpressoraRepositoryRead = impressoraRepositoryRead;
            ProdutoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            SessaoService = sessaoService;
            // Must follow the `SessaoService` assignment above, because it reads the selected
            // profile from that property.
            _perfilEmpresa = SessaoService.Sessao.Perfis.ItemSelecionado;
            // `ObjectId.Parse` throws if the profile's company id is not a valid ObjectId string,
            // so a malformed id fails construction here.
            _empresa = pessoaRepositoryRead.GetById(ObjectId.Parse(_perfilEmpresa.Empresa.Id));
            // Reads the main window's rendered width once, so `Application.Current.MainWindow`
            // must already exist when this panel is built.
            _largura = Application.Current.MainWindow.ActualWidth;
            _preDocumentoFiscalRepositoryWrite = preDocumentoFiscalRepositoryWrite;
            _preDocumentoFiscalRepositoryRead = preDocumentoFiscalRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _promocaoScanntechRepositoryRead = promocaoScanntechRepositoryRead;
            _balancaService = balancaService;
            _emissorService = emissorService;
            _eventPublisher = eventPublisher;
            SeletorEsquerdo = seletorEsquerdo;
            _service = service;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;
            _farmaciaService = farmaciaService;
            _preDocumentoFiscalPausadoRepositoryWrite = preDocumentoFiscalPausadoRepositoryWrite;

            // `new DispatcherSynchronizationContext()` captures the dispatcher of the constructing
            // thread. `ObserveOn` then marshals each notification there, so `Estado` is changed on
            // the UI thread even when the emitter raises events from elsewhere.
            _emissorService.WhenDocumentoFiscalAbertoEvent
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    Estado = DocumentoFiscalAberto.Criar();
                });

            _emissorService.WhenEmissorProntoEvent
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    // A ready signal is ignored while a document is open, and while blocked,
                    // unless the block is exactly `DocumentoFiscalBloqueadoSemAberturaTurno`. That
                    // exact type may be replaced by the open or closed state below; any other
                    // blocked state, including a subclass of that type, is kept.
                    if (Estado is DocumentoFiscalAberto || (Estado is DocumentoFiscalBloqueado && !Estado.IsExactlyObject<DocumentoFiscalBloqueadoSemAberturaTurno>()))
                        return;

                    // The emitter decides from the current pre-document whether the fiscal
                    // document is still open. If it is not closed, the panel resumes in the open
                    // state; otherwise it shows closed.
                    if (!_emissorService.VerificarDocumentoFiscalFechado(PreDocumentoFiscal))
                    {
                        Estado = DocumentoFiscalAberto.Criar();
                        // Focus is handed back to the information area after a 500 ms delay
                        // through `DormirAsync`, in both branches.
                        DormirAsync(500, a => Informacao.ControlarFoco());
                    }
                    else
                    {
                        Estado = DocumentoFiscalFechado.Criar();
                        DormirAsync(500, a => Informacao.ControlarFoco());
                    }
                });

            _emissorService.WhenEmissorErroEvent
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    /*
                     * Foi necessário realizar esse tratamento devido ao fato de 
                     * que o emissor de posto de combustivel dispara o erro na inicialização do sistema, 
                     * e oculta o primeiro painel menu informações, exibindo o PainelDocumentoFiscalEmitido
                     */
                    if (DadosSistema.IsPostoCombustivel && _emissorService is INotaManualService)
                    {
                        if (Estado is DocumentoFiscalCarregando)
                        {
                            Estado = DocumentoFiscalFechado.Criar();
                        }
                        return;
                    }
                    // The error state carries the emitter's text only when it is non-blank; an
                    // empty or whitespace message gives the plain error state.
                    Estado = !string.IsNullOrWhiteSpace(args)
                        ? DocumentoFiscalEmissorEmErro.Criar().ComMensagem(args)
                        : DocumentoFiscalEmissorEmErro.Criar();
                });

            _emissorService.WhenEmissorAvisoEvent
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    // `is` matches every blocked type, including
                    // `DocumentoFiscalBloqueadoSemAberturaTurno`, so a warning never replaces any
                    // blocked state. This differs from the ready handler above.
                    if (Estado is DocumentoFiscalBloqueado)
                        return;

                    Estado = DocumentoFiscalEmissorAviso.Criar().ComMensagem(args);
                });

            // This subscription has no `ObserveOn`, so it runs on whatever thread the emitter
            // raises it from. It republishes the cancellation together with the current
            // `PreDocumentoFiscal` and the emitter.
            _emissorService.WhenDocumentoFiscalCanceladoEvent
                .Subscribe(identificadorDocumento =>
                {
                    eventPublisher.Publish(new CancelouPreDocumentoFiscalEvent(PreDocumentoFiscal, _emissorService, identificadorDocumento));
                });

            // The published blocked-state object is itself the new `Estado`, so whoever publishes
            // it chooses the exact blocked subtype.
            eventPublisher.GetEvent<DocumentoFiscalBloqueado>()
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    Estado = args;
                });

            // `To<NfceService>()` is null-checked with `?.`, so the offline subscription exists
            // only when the emitter is an `NfceService`.
            var nfceService = _emissorService.To<NfceService>();
            nfceService?.WhenPdvOfflineEventEvent.Subscribe(x =>
            {
                // An offline change updates the flag, raises a change notification for
                // `MenuRibbon` so the ribbon re-evaluates, and rebuilds the document type for the
                // new offline status.
                PdvEstadoOffline = x;
                RaisePropertyChanged(() => MenuRibbon);
                CriarTipoDocumentoFiscalVerificandoPdvEstadoOffline();
            });

            // Ctrl+F3 uses `KeyGestureControl` and plain F3 uses `KeyGestureCustom`, so the same
            // key opens the consumer search or the consumer indication depending on the modifier.
            CtrlF3Command = new CustomDelegateCommand(new KeyGestureControl(Key.F3), AbrirBuscaConsumidor, PodeAbrirBuscaConsumidor);
            F3Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F3), AbrirIndicaConsumidor, PodeAbrirIndicaConsumidor);
            F7Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F7), () => Seletor.Selecionar<PainelBuscaProdutoServico>(), EstadoDocumentoFiscalValido);
            F8Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F8), () => Seletor.Selecionar<PainelCatalogoGrupo>(), PodeAbrirPainelCatalogoGrupo);
            // Commands whose predicate starts with `!PdvEstadoOffline` are disabled whenever the
            // point of sale is offline, whatever the document state.
            F9Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F9), AbrirPainelBuscaDocumentoFiscal, () => !PdvEstadoOffline && EstadoDocumentoFiscalValido());
            CtrlF10Command = new CustomDelegateCommand(new KeyGestureControl(Key.F10), AbrirPainelBuscaNotaFiscalEletronica, () => !PdvEstadoOffline && EstadoDocumentoFiscalValido());
            F10Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F10), () => Seletor.Selecionar<PainelBuscaDocumentoAuxiliarVenda>(), () => !PdvEstadoOffline && PodeAbrirPainelBuscaDocumentoAuxiliarVenda());
            F11Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F11), () => Seletor.Selecionar<PainelBuscaPreVenda>(), () => !PdvEstadoOffline && PodeAbrirPainelBuscaPreVenda());
            // The fiscal menu is available in every state except an open document, including the
            // loading and error states.
            F12Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F12), () => Seletor.Selecionar<PainelMenuFiscal>(), () => !(Estado is DocumentoFiscalAberto));
            CtrlJCommand = new CustomDelegateCommand(new KeyGestureControl(Key.J), () => Seletor.Selecionar<PainelModuloRequisicoesExternas>(), PodeAbrirModuloRequisicoesExternas);
            // The emission-type switch is allowed for an `INfceService` emitter in any state, or
            // for other emitters in a valid document state. In both cases it also requires the
            // `PermitirAlterarTipoEmissaoPontoDeVenda` permission.
            CtrlF11Command = new CustomDelegateCommand(new KeyGestureCustom(Key.F11), () => _emissorService.AlterarTipoEmissao(),
                () => (_emissorService.Is<INfceService>() || EstadoDocumentoFiscalValido()) && DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAlterarTipoEmissaoPontoDeVenda>());
            CtrlF12Command = new CustomDelegateCommand(new KeyGestureControl(Key.F12), AbrirMenuAdministrativo, PodeAbrirMenuAdministrativo);
            // The kit search and NFC-e information shortcuts are enabled only when that panel is
            // registered in `Seletor`; `Get` returning null disables them. The NFC-e panel
            // additionally needs an open document.
            CtrlKCommand = new CustomDelegateCommand(new KeyGestureControl(Key.K), () => Seletor.Selecionar<PainelBuscaKit>(), () => Seletor.Get<PainelBuscaKit>() != null && EstadoDocumentoFiscalValido());
            CtrlBCommand = new CustomDelegateCommand(new KeyGestureControl(Key.B), () => Seletor.Selecionar<PainelInformacoesNfce>(), () => Seletor.Get<PainelInformacoesNfce>() != null && Estado.Is<DocumentoFiscalAberto>());
            CtrlRCommand = new CustomDelegateCommand(new KeyGestureControl(Key.R), AbrirRecebimento, () => !PdvEstadoOffline && PodeAbrirRecebimento());
            CtrlFCommand = new CustomDelegateCommand(new KeyGestureControl(Key.F), ImportarMesaContaCliente, () => !PdvEstadoOffline && PodeImportarMesaContaCliente());
            CtrlNCommand = new CustomDelegateCommand(new KeyGestureControl(Key.N), ChamarSenha, () => !PdvEstadoOffline && PodeChamarSenha());
            CtrlICommand = new CustomDelegateCommand(new KeyGestureControl(Key.I), ExecutarCtrlI, PodeExecutarCtrlI);
            HomeCommand = new CustomDelegateCommand(new KeyGestureCustom(Key.Home), AbrirBuscaVendedor, PodeAbrirBuscaVendedor);
            AltPCommand = new CustomDelegateCommand(new KeyGestureControl(Key.P), AlterarPrecoVenda, PodeAlterarPrecoVenda);
            CtrlPCommand = new CustomDelegateCommand(new KeyGestureControl(Key.P), SalvarPreDocumentoFiscal, PodeSalvarPreDocumentoFiscal);
            CtrlF9Command = new CustomDelegateCommand(new KeyGestureControl(Key.F9), () => Seletor.Selecionar<PainelBuscaVendaPausada>(), PodeAbrirPainelBuscaVendaPausada);

            // These `DelegateCommand`s carry no key gesture here, unlike the
            // `CustomDelegateCommand`s above.
            DelCommand = new DelegateCommand(CancelarItem);
            // When `UsouSetasTeclado` is set, this press only clears it and the list position
            // stays. Because the flag always ends false, a set flag suppresses exactly one move.
            UpCommand = new DelegateCommand(() =>
            {
                if (!Informacao.UsouSetasTeclado)
                {
                    Lista.PosicionarNoAnterior();
                }

                Informacao.UsouSetasTeclado = false;
            });
            // Same one-shot suppression as the up command, moving to the next item instead.
            DownCommand = new DelegateCommand(() =>
            {
                if (!Informacao.UsouSetasTeclado)
                {
                    Lista.PosicionarNoProximo();
                }

                Informacao.UsouSetasTeclado = false;
            });
            // Increase and discount share one enable predicate, so they are always available
            // together.
            PlusCommand = new DelegateCommand(AplicarAcrescimo, PodeAplicarDescontoAcrescimo);
            MinusCommand = new DelegateCommand(AplicarDesconto, PodeAplicarDescontoAcrescimo);
            F4Command = new DelegateCommand(Abrir, PodeAbrir);
            // Totalize runs as an `AsyncCommand`, like the weight reading below, while the other
            // plain commands here are synchronous.
            F5Command = new AsyncCommand(Totalizar, PodeTotalizar);
            CtrlF5Command = new DelegateCommand(InicializarEmissor, PodeInicializarEmissor);
            F6Command = new DelegateCommand(Cancelar, PodeCancelar);
            EndCommand = new DelegateCommand(AbrirGaveta, PodeAbrirGaveta);
            OemPlusCommand = new AsyncCommand(LerPeso, PodeLerPeso, false);
            CtrlTCommand = new CustomDelegateCommand(new KeyGestureControl(Key.T), AbrirTabelasPreco, PodeAbrirPainelBuscaTabelaPreco);
            CtrlOCommand = new DelegateCommand(AbrirObservacao, PodeAbrirObservacao);
            CtrlGCommand = new CustomDelegateCommand(new KeyGestureControl(Key.G), AbrirImportacaoParcialMesaConta, () => !PdvEstadoOffline && PodeAbrirImportacaoParcialMesaConta());
            CtrlYCommand = new CustomDelegateCommand(new KeyGestureControl(Key.Y), AbrirPainelPedidosIfood, PodeAbrirPainelPedidosIfood);
            CtrlECommand = new CustomDelegateCommand(new KeyGestureControl(Key.E), AbrirPainelAdicionarMesaContaCreditoCliente, () => !PdvEstadoOffline && PodeAbrirPainelAdicionarMesaContaCreditoCliente());
            AltMCommand = new CustomDelegateCommand(new KeyGestureAlt(Key.M), AbrirPainelMenuRapido, () => PodeAbrirPainelMenuRapido() && (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(162)));
            AltRCommand = new CustomDelegateCommand(new KeyGestureAlt(Key.R), AbrirRestaurante, PodeAbrirRestaurante);
            // Cancellation is enabled on the worker, and it starts at once. `BwItensOnDoWork`
            // therefore begins running while the rest of the constructor is still executing.
            _bwItens = new BackgroundWorker { WorkerSupportsCancellation = true };
            _bwItens.DoWork += BwItensOnDoWork;
            _bwItens.RunWorkerAsync();
            // These list and information events are attached after the worker starts. Any work
            // that depends on them does not yet have them during the worker's first moments.
            Lista.AdicionouEvent += ListaOnAdicionouEvent;
            Informacao.LimpouEvent += InformacaoOnLimpouEvent;
            Informacao.ListaProdutoServico.AlterouItemSelecionadoEvent += ListaProdutoServicoOnAlterouItemSelecionadoEvent;
            // With no emitter configuration, the panel leaves the loading state for the error
            // state straight away, without waiting for an emitter event.
            if (_emissorService.SemConfiguracao)
                Estado = DocumentoFiscalEmissorEmErro.Criar();

            _eventPublisher.GetEvent<ExecutouLogonEvent>().Subscribe(e => TrocarUsuarioVendedor());
            // On a company switch, the profile and company are reloaded the same way as in the
            // constructor and the last emitted document is cleared. The quick menu is refreshed,
            // and any open document is cancelled before all stored pre-documents are deleted and
            // the document is finalized. The `?.` on `_emissorService` only guards against a null
            // emitter.
            _eventPublisher.GetEvent<TrocouEmpresaEvent>().Subscribe(e =>
            {
                _perfilEmpresa = SessaoService.Sessao.Perfis.ItemSelecionado;
                _empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(_perfilEmpresa.Empresa.Id));
                _emissorService?.LimparUltimoDocumentoEmitido();
                SeletorEsquerdo.Get<PainelMenuRapidoBase>()?.Atualizar();
                _emissorService?.CancelarSeDocumentoAberto();
                _preDocumentoFiscalRepositoryWrite.DeleteAll();
                FinalizarDocumentoFiscal();
            });

            Lista.WhenAlterouItemSelecionado.Subscribe(@event =>
            {
                // The selected product's image is published for the `ProdutoLocal` case, otherwise
                // the `ServicoLocal` image is used. If the cast yields null, the event carries a
                // null image.
                @event.ProdutoServicoLocal.ToDo(produto =>
                {
                    _eventPublisher.Publish(new SelecionouItemDocumentoFiscalProdutoEvent(produto.Is<ProdutoLocal>()
                        ? produto.To<ProdutoLocal>()?.Imagem
                        : produto.To<ServicoLocal>()?.Imagem));
                });
            });

            try
            {
                // The server reports whether offline mode is active, and the flag stores its
                // negation. A true answer leaves `PdvEstadoOffline` false.
                PdvEstadoOffline = !_service.Canal<IPdvOfflineModuleService, bool>(a => a.VerificarAtivacaoPdvOffline());
            }
            catch (Exception e)
            {
                // If the server call fails, offline mode is turned on only when the exception
                // message contains "Off-line", the local offline configuration is valid and the
                // local license includes the offline module. Otherwise the flag keeps its prior
                // value.
                var config = ConfiguracaoOffline.Carregar();

                if (e.Message.Contains("Off-line") && config.PdvOfflineValido && DadosSistema.HabilitacaoLocalContemModuloPdvOffline(false))
                {
                    // The flag change and the `OnPdvOffline(true)` notification are passed to
                    // `ThreadPrincipal.Executar` together.
                    ThreadPrincipal.Executar(() =>
                    {
                        PdvEstadoOffline = true;
                        OnPdvOffline(true);
                    });
                }
            }

            // The null-conditional chain treats a missing configuration, output section or setting
            // as false. The quick menu opens by default only when the value is explicitly true,
            // 1000 ms after construction.
            if (DadosSistema.ConfiguracaoDto?.Saida?.UtilizarPainelMenuRapidoComoPadrao?.Valor == true)
                DormirAsync(1000, x => AbrirPainelMenuRapido());

            // The Alt+F1 offline re-check command is created only after the initial check. Its
            // availability flag is set right after it, from whether the local license includes the
            // offline module.
            AltF1Command = new CustomDelegateCommand(new KeyGestureAlt(Key.F1), VerificarPdvOffline, PodeVerificarPdvOffline);
            _podeVerificarPdvOffline = DadosSistema.HabilitacaoLocalContemModuloPdvOffline(false);
        }
    }
}
