/*
 * Lists a point-of-sale's open tables and accounts, fetched from the restaurant service, and lets
 * the operator act on the selected one. It can print a check, emit a fiscal document from the
 * table, or open it in the restaurant module. AtualizarAsync fetches the list through _service and
 * hands it to Preencher, which rebuilds Itens and keeps the selection by table number. It runs on
 * Load, on Ctrl+F5, after each print or emission, and every 30 seconds when configured.
 * SetarModoFuncionamento supplies the left and right panel selectors that the panel-switching and
 * fiscal actions depend on.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Events;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using HelperException = MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMesasContasAbertasPontoDeVenda : PainelMesasContasAbertas, IPainelEsquerdo
    {
        /// <summary>
        /// Printer/fiscal emitter; its concrete type and Tipo decide the offline skip in
        /// AtualizarAsync and which fiscal states are allowed.
        /// </summary>
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;
        /// <summary>
        /// Right-hand panel selector: first comes from the constructor, then SetarModoFuncionamento
        /// replaces it with the mode's own selector.
        /// </summary>
        private Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Only set by SetarModoFuncionamento; until then the Ctrl+F1 and Ctrl+F2 actions fail and
        /// fall into their catch, which shows an error dialog.
        /// </summary>
        private IModoFuncionamento _modoFuncionamento;

        /// <summary>
        /// Subscription of the 30-second refresh timer; it stays null when automatic refresh is
        /// off, and AtualizarAsync disposes it when the server refuses the connection.
        /// </summary>
        private readonly IDisposable _disposable;

        public PainelMesasContasAbertasPontoDeVenda(Seletor<IPainel> seletorDireito, IEmissorService emissorService, IWService service)
        {
            _seletorDireito = seletorDireito;
            _emissorService = emissorService;
            _service = service;

            CtrlF1Command = new DelegateCommand(PosicionarPainelCardapio);
            CtrlF2Command = new DelegateCommand(PosicionarPainelLancamentoCodigo);
            CtrlF5Command = new AsyncCommand(AtualizarAsync);
            // All four table commands can run only while Itens exists and has a selected item, so
            // their actions always receive a table.
            NavegarRestauranteCommand = new DelegateCommand(() => NavegarRestaurante(Itens.ItemSelecionado),
                () => Itens.IsNotNull() && Itens.PossuiItemSelecionado);
            EmitirConferenciaCommand = new DelegateCommand(() => EmitirConferencia(Itens.ItemSelecionado, true),
                () => Itens.IsNotNull() && Itens.PossuiItemSelecionado);
            ImprimirConferenciaCommand = new DelegateCommand(() => EmitirConferencia(Itens.ItemSelecionado, false),
                () => Itens.IsNotNull() && Itens.PossuiItemSelecionado);
            EmitirDocumentoFiscalCommand = new DelegateCommand(() => EmitirDocumentoFiscal(Itens.ItemSelecionado),
                () => Itens.IsNotNull() && Itens.PossuiItemSelecionado);
            // Alt+M has a no-op action and a CanExecute that always returns false, so it is never
            // enabled.
            AltMCommand = new DelegateCommand(() => { }, () => false);
            CtrlF6Command = new DelegateCommand(Pesquisar);

            // Reads the client configuration once, at construction; changing the setting later
            // does not start or stop the timer.
            if (DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().AtualizarMapaMesasContasAbertasAutomaticamente)
            {
                _disposable =
                    Observable.Interval(TimeSpan.FromSeconds(30)).Subscribe(x =>
                    {
                        // Observable.Interval ticks on a background thread, so the refresh is
                        // routed through ThreadPrincipal.Executar rather than called directly.
                        ThreadPrincipal.Executar(async () => { await AtualizarAsync(); });
                    });
            }
        }

        private void PosicionarPainelCardapio()
        {
            try
            {
                // Reuses the quick-menu panel if it is already in the left selector's history;
                // otherwise opens the full menu panel.
                if (_modoFuncionamento.SeletorEsquerdo.Historico.Any(x => x.Is<PainelMenuRapidoPontoDeVenda>()))
                {
                    _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
                }
                else
                {
                    _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelCardapioPontoDeVenda>();
                }
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alternar para o painel Cardápio", false);
            }
        }

        private void PosicionarPainelLancamentoCodigo()
        {
            try
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelLancamentoCodigoPontoDeVenda>();
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alternar para o painel de lançamento por código", false);
            }
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<MesaViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        private async Task AtualizarAsync()
        {
            // Skips refreshing while an NFC-e emitter is offline; for any other emitter type To
            // returns null, the ?? yields false and the refresh goes ahead.
            if (_emissorService.To<NfceService>()?.PdvEstadoOffline ?? false)
            {
                return;
            }

            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                // The awaited task is the ContinueWith, so the loader is hidden only after the
                // result is handled or the error is shown.
                await _service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMapaMesaDto>>>(s => s.ObterItensMapaMesas())
                    .ContinueWith(result =>
                    {
                        if (result.IsFaulted)
                        {
                            // When the innermost exception says the connection was actively
                            // refused, the timer is stopped so it does not fail again every 30
                            // seconds; the error is still shown.
                            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(result.Exception).Message.Contains("recusou ativamente"))
                            {
                                _disposable?.Dispose();
                            }

                            HelperException.ShowLastException(result.Exception);
                            return;
                        }

                        // The continuation runs on the default scheduler, so filling the list is
                        // sent through ThreadPrincipal; the status text is then raised so the view
                        // re-reads time and count.
                        ThreadPrincipal.Executar(() => { Preencher(result.Result); });
                        RaisePropertyChanged(() => InformacaoDataHoraAtualizacao);
                    }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private void Preencher(IEnumerable<ItemMapaMesaDto> result)
        {
            if (Itens == null)
            {
                Itens = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<MesaViewModel>();
            }

            // Remembers the selected table before clearing; 0 means nothing was selected, so a
            // table numbered 0 is treated the same way.
            var numeroMesaSelecionada = Itens.PossuiItemSelecionado ? Itens.ItemSelecionado.Numero : 0;
            Itens.Limpar();

            // Rows are sorted by table number, and rows whose opening date is DateTime.MinValue or
            // earlier are dropped.
            foreach (var item in result.OrderBy(x => x.NumeroMesa))
            {
                if (item.DataHoraAbertura <= DateTime.MinValue)
                {
                    continue;
                }

                // Each situation maps to its own row view model; rows with any other situation are
                // not added. Only open tables carry the opening time, and reserved tables get no
                // mobile number or total.
                if (item.Situacao == SituacaoMesaConta.Aberta)
                {
                    Itens.Adicionar(new MesaAbertaViewModel(item.ReservasMesa, item.NumeroMesa, item.NumeroMesaMobile, item.TituloAutoAtendimento, item.Total, item.DataHoraAbertura,
                        item.IsDelivery, EmitirConferencia, EmitirDocumentoFiscal, NavegarRestaurante));
                }

                if (item.Situacao == SituacaoMesaConta.Reservada)
                {
                    Itens.Adicionar(new MesaReservadaViewModel(item.ReservasMesa, item.NumeroMesa, item.TituloAutoAtendimento, item.IsDelivery, EmitirConferencia, EmitirDocumentoFiscal,
                        NavegarRestaurante));
                }

                if (item.Situacao == SituacaoMesaConta.SemConsumo)
                {
                    Itens.Adicionar(new MesaSemConsumoViewModel(item.ReservasMesa, item.NumeroMesa, item.NumeroMesaMobile, item.TituloAutoAtendimento, item.Total, item.IsDelivery,
                        EmitirConferencia, EmitirDocumentoFiscal, NavegarRestaurante));
                }

                if (item.Situacao == SituacaoMesaConta.Emitida)
                {
                    Itens.Adicionar(new MesaContaEmitidaViewModel(item.ReservasMesa, item.NumeroMesa, item.NumeroMesaMobile, item.TituloAutoAtendimento, item.Total, item.IsDelivery,
                        EmitirConferencia, EmitirDocumentoFiscal, NavegarRestaurante));
                }

                if (item.Situacao == SituacaoMesaConta.Bloqueada)
                {
                    // Blocked tables get null instead of NavegarRestaurante, so they cannot be
                    // opened in the restaurant module from their row.
                    Itens.Adicionar(new MesaBloqueadaViewModel(item.ReservasMesa, item.NumeroMesa, item.NumeroMesaMobile, item.TituloAutoAtendimento, item.Total, item.IsDelivery,
                        EmitirConferencia, EmitirDocumentoFiscal, null));
                }
            }

            // Example: if table 7 was selected and is still in the new list, the selection returns
            // to 7; with no earlier selection the first row is chosen.
            if (numeroMesaSelecionada == 0)
            {
                Itens.PosicionarNoPrimeiro();
            }
            else
            {
                Itens.Posicionar(x => x.Numero.Equals(numeroMesaSelecionada));
            }
        }

        private void NavegarRestaurante(MesaViewModel obj)
        {
            // The user needs view permission on the restaurant module; delivery accounts are
            // refused because they must be opened in the restaurant module itself.
            if (!DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Restaurante, Visualizar>())
            {
                DialogoFactory.MostrarDialogoConfirma("Acesso negado!", false);
                return;
            }

            if (obj.IsDelivery)
            {
                DialogoFactory.MostrarDialogoConfirma("Não é possível abrir Conta/Mesa para Delivery. \nUtilize o módulo 'Restaurante'", false);
                return;
            }

            // The table number is sent as a string in ChamarRestauranteEvent for the restaurant
            // module to open.
            DadosSistema.GetEventPublisher().Publish(new ChamarRestauranteEvent(obj.Numero.ToStringOrEmpty()));
        }

        public string InformacaoDataHoraAtualizacao
        {
            get
            {
                // Itens.Numero picks the wording: 0 gives "Nenhuma … aberta.", 1 gives "1 …
                // aberta.", and 3 gives "3 <plural type in lower case> abertas.".
                var qtd = Itens == null ? string.Empty
                    : Itens.Numero == 0 ? $"Nenhuma {HelperEnum.RetornarDescricao(DadosSistema.TipoMesaConta)} aberta."
                    : Itens.Numero == 1 ? $"1 {HelperEnum.RetornarDescricao(DadosSistema.TipoMesaConta)} aberta."
                    : $"{Itens.Numero} {TipoMesasContasCliente.ToLower()} abertas.";

                // The time shown is taken when the property is read, not when the data was
                // fetched; the whole sentence is uppercased.
                return $"Atualizado em {DateTime.Now:dd/MM/yyyy HH:mm}. {qtd}".ToUpper();
            }
        }

        public ICommand CtrlF1Command { get; set; }
        public ICommand CtrlF2Command { get; set; }
        public ICommand CtrlF6Command { get; set; }
        public ICommand CtrlF5Command { get; set; }
        public ICommand NavegarRestauranteCommand { get; set; }
        public ICommand EmitirConferenciaCommand { get; set; }
        public ICommand ImprimirConferenciaCommand { get; set; }
        public ICommand EmitirDocumentoFiscalCommand { get; set; }
        public ICommand AltMCommand { get; set; }

        /// <summary>
        /// Returns false, so the panel never offers a way back.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }

        /// <summary>
        /// Exceptions in AtualizarAsync are caught inside it, so this async void method does not
        /// let them escape.
        /// </summary>
        public async void Load()
        {
            await AtualizarAsync();
        }

        public void FecharMethod()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// mostrarPreview is true for the emit command and false for the print command; the work
        /// runs as a task, and any failure, including an invalid fiscal state, is shown by the
        /// continuation.
        /// </summary>
        private void EmitirConferencia(MesaViewModel obj, bool mostrarPreview)
        {
            Task.Factory.StartNew(() =>
            {
                VerificarEstadoDocumentoFiscal();
                _emissorService.ImprimirConferenciaMesaConta(obj.Numero, mostrarPreview);
                // Refreshes afterwards so the table's new situation shows in the list.
                ThreadPrincipal.Executar(async () => { await AtualizarAsync(); });
            }).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        private void VerificarEstadoDocumentoFiscal()
        {
            // Reads the state of the right-hand fiscal document panel. A summarized fiscal coupon
            // requires a closed document; other emitters accept a closed or open one. Anything
            // else throws with the state's operator message.
            var estado = _seletorDireito.Get<PainelDocumentoFiscal>().Estado;

            if (_emissorService.Tipo == TipoMovimentacao.CupomFiscalResumido
                && estado.IsNot<DocumentoFiscalFechado>())
            {
                throw new Exception($"Estado do documento fiscal inválido. {estado.MensagemOperador}.");
            }

            if (estado.IsNot<DocumentoFiscalFechado>() && estado.IsNot<DocumentoFiscalAberto>())
            {
                throw new Exception($"Estado do documento fiscal inválido. {estado.MensagemOperador}.");
            }
        }

        private void EmitirDocumentoFiscal(MesaViewModel obj)
        {
            // If the fiscal panel does not allow a document in the current shift, focus is
            // restored and nothing else runs.
            if (!_seletorDireito.Get<PainelDocumentoFiscal>().PodeAbrirDocumentoTurno())
            {
                RecuperarFoco();
                return;
            }

            // Scheduled on the caller's synchronization context, so the panel calls run there;
            // .Result blocks until the service returns the table's items.
            Task.Factory.StartNew(() =>
            {
                VerificarEstadoDocumentoFiscal();

                var result = _service
                    .Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(
                        service => service.ObterItensParaDocumentoFiscal(_emissorService.RetornarContadorCupomFiscal(), _emissorService.RetornarNumeroFabricacao(), new long[] { obj.Numero }))
                    .Result;

                // An empty or null result throws, which ends the emission and shows the message
                // through the continuation.
                var itens = result.ToListEmptyWhenNull();

                if (!itens.Any())
                {
                    throw new Exception($"Nenhuma {DadosSistema.TipoRestaurante} encontrada.");
                }

                // Hands the items to the fiscal panel, then records on the pre-document which
                // table and which PedirMenu account numbers were imported; both calls are skipped
                // when no pre-document exists.
                _seletorDireito.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(result);
                _seletorDireito.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarNumerosMesasContasClienteImportadas(new long[] {obj.Numero });
                var numeroPedirMenu = new List<long>(itens.Select(x => x.NumeroMesaContaPedirMenu));
                _seletorDireito.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarNumerosMesasContasClientePedirMenuImportadas(numeroPedirMenu);

                RecuperarFoco();

                ThreadPrincipal.Executar(async () => { await AtualizarAsync(); });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }

                // Runs whether or not emission failed: after DormirAsync with 2000, asks the
                // pre-sale service about waiting pre-sales for the table, offers to import them,
                // and if accepted opens the pre-sale search panel with that number.
                DormirAsync(2000, x =>
                {
                    if (!_service.Canal<IPreVendaModuleService, bool>(service => service.VerificarExistenciaPreVendaAguardando(new[] {obj.Numero})))
                    {
                        return;
                    }

                    if (DialogoFactory.MostrarDialogoSimNao("Existe(m) pré-venda(s) com o(s) número(s) informado(s). Deseja importá-la(s)?", false) != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    _seletorDireito.Get<PainelBuscaPreVenda>().AdicionarNumeros(new List<long>() {obj.Numero});
                    _seletorDireito.Selecionar<PainelBuscaPreVenda>();
                });
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void Pesquisar()
        {
            // Opens the table/account search panel on the right-hand side.
            _seletorDireito.Selecionar<PainelPesquisarMesasContas>();
        }

        public IReadOnlyCollection<string> Atalhos
        {
            // A new, empty list is built on each read, so this panel has no shortcuts.
            get { return new List<string>(); }
        }

        public IEnumerable<ItemMenuAtalho> MenuRibbon
        {
            get { return Enumerable.Empty<ItemMenuAtalho>(); }
        }

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _modoFuncionamento = modoFuncionamento;
            // Takes both selectors from the mode, so later fiscal and pre-sale actions use the
            // mode's right-hand selector.
            _seletorDireito = modoFuncionamento.SeletorDireito;
        }

        public void Posicionar(long itemSelecionadoNumeroMesa)
        {
            // Itens must already exist, that is, a refresh must have filled it; if no row has that
            // number, Lista.Posicionar decides the outcome.
            Itens.Posicionar(x => x.Numero.Equals(itemSelecionadoNumeroMesa));
        }
    }
}
