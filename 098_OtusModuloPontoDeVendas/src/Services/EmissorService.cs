/*
 * Serves as the shared base for fiscal document emitters in the point-of-sale module. Emitter
 * state changes travel as private events, which subclasses raise through protected On... methods
 * and which outside code reads only through the matching When... observables. Report lines are
 * collected by the Adicionar... methods into protected buffers, and
 * ImprimirRelatoriosGerenciaisFinalizacao then hands them to subclass printing in a fixed order.
 * Most emitter operations are virtual with empty or neutral defaults. The concrete code here
 * updates fuel-supply records through the injected channel service, refunds digital payments
 * through the Shipay service and cancels TEF transactions through the TEF service.
 */
namespace Otus.Modulo.PontoDeVendas.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Config;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Infraestrutura.BasesAbstratas;
    using Models;
    using Otus.Infraestrutura.Models;
    using Otus.Modulo.PontoDeVendas.Events;
    using ViewModels;

    /// <summary>
    /// Subclasses must supply printing for the buffered managerial reports, and they override the
    /// virtual members that their device supports.
    /// </summary>
    public abstract class EmissorService : MelriRa.Infrastructure.Crosscutting.Mvvm.UpdateViewBindableBase
    {
        #region Eventos

        /// <summary>
        /// These events are private, so outside code can only subscribe through the When...
        /// properties and only this class or its On... methods can raise them.
        /// </summary>
        private event EventHandler DocumentoFiscalAbertoEvent;
        private event EventHandler EmissorProntoEvent;
        private event EventHandler EmissorCarregadoEvent;
        private event EventHandler<string> EmissorErroEvent;
        private event EventHandler<string> EmissorAvisoEvent;
        private event EventHandler<long> EmissorTerminouDocumentoFiscalEvent;
        private event EventHandler<string> DocumentoFiscalCanceladoEvent;
        private event EventHandler<bool> AlterouEstadoJornadaFiscalAbertaEvent;
        private event EventHandler<string> ErroAoTransmitirDocumentoFiscalEvent;
        private event EventHandler<FalhaAoTransmitirDocumentoFiscalEventArgs> FalhaAoTransmitirDocumentoFiscalEvent;

        /// <summary>
        /// Each buffer stays null until its Adicionar... method runs. LimparRelatoriosGerenciais
        /// empties the lists but keeps the instances, so after the first fill a subclass sees an
        /// empty list rather than null.
        /// </summary>
        protected IList<string> ContraVale { get; private set; }
        protected IList<string> ContraValePresente { get; private set; }
        protected IList<string> FarmaciaPopular { get; private set; }
        protected IList<string> FarmaciaPbm { get; private set; }
        protected IList<string> ImpressoTerminalPos { get; private set; }
        protected IList<Interfaces.IDadoEmissor> SeriaisVendidos { get; private set; }
        protected IList<Interfaces.IDadoEmissor> InformacoesTransacao { get; private set; }
        protected IList<Interfaces.IDadoEmissor> Parcelamento { get; private set; }
        protected Infraestrutura.Reports.Models.DadosRelatorioCarne40Colunas DadosRelatorioCarne { get; private set; }

        /// <summary>
        /// OnEmissorProntoEvent sets this to true and OnEmissorEmErroEvent sets it to false.
        /// Subclasses may override the getter.
        /// </summary>
        public virtual bool Pronto { get; protected set; }
        public bool SemConfiguracao { get; protected set; }
        public bool Carregado { get; protected set; }

        /// <summary>
        /// The flag is set before the event is raised, so any handler that reads Pronto already
        /// sees true.
        /// </summary>
        protected virtual void OnEmissorProntoEvent()
        {
            Pronto = true;
            EmissorProntoEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every get builds a new observable from FromEventPattern, so a handler is attached to
        /// EmissorProntoEvent for each subscription and removed when that subscription is disposed.
        /// </summary>
        public IObservable<EventArgs> WhenEmissorProntoEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler, EventArgs>(h => EmissorProntoEvent += h, h => EmissorProntoEvent -= h),
                    x => x.EventArgs);
            }
        }

        /// <summary>
        /// The flag reset and the event both run on a task started with Task.Factory.StartNew, so
        /// the caller does not wait for handlers. Pronto can therefore still be true just after
        /// this returns, and a handler exception stays inside the task instead of reaching the
        /// caller.
        /// </summary>
        protected virtual void OnEmissorEmErroEvent(string mensagem = null)
        {
            Task.Factory.StartNew(() =>
            {
                Pronto = false;
                EmissorErroEvent?.Invoke(this, mensagem);
            });
        }

        public IObservable<string> WhenEmissorErroEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler<string>, string>(h => EmissorErroEvent += h, h => EmissorErroEvent -= h),
                    x => x.EventArgs);
            }
        }

        /// <summary>
        /// Raised synchronously on whatever thread calls it. MostrarAviso is the public path and
        /// goes through ThreadPrincipal.Executar first.
        /// </summary>
        protected virtual void OnEmissorAvisoEvent(string e)
        {
            EmissorAvisoEvent?.Invoke(this, e);
        }

        public IObservable<string> WhenEmissorAvisoEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler<string>, string>(h => EmissorAvisoEvent += h, h => EmissorAvisoEvent -= h),
                    x => x.EventArgs);
            }
        }

        protected virtual void OnDocumentoFiscalAbertoEvent()
        {
            DocumentoFiscalAbertoEvent?.Invoke(this, EventArgs.Empty);
        }

        public IObservable<EventArgs> WhenDocumentoFiscalAbertoEvent
        {
            get { return Observable.Select(Observable.FromEventPattern<EventHandler, EventArgs>(h => DocumentoFiscalAbertoEvent += h, h => DocumentoFiscalAbertoEvent -= h), x => x.EventArgs); }
        }

        /// <summary>
        /// The long argument passed in is the value that WhenEmissorTerminouDocumentoFiscalEvent
        /// subscribers receive.
        /// </summary>
        protected virtual void OnEmissorTerminouDocumentoFiscalEvent(long numero)
        {
            EmissorTerminouDocumentoFiscalEvent?.Invoke(this, numero);
        }

        public IObservable<long> WhenEmissorTerminouDocumentoFiscalEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler<long>, long>(h => EmissorTerminouDocumentoFiscalEvent += h, h => EmissorTerminouDocumentoFiscalEvent -= h),
                    x => x.EventArgs);
            }
        }

        /// <summary>
        /// Carregado is set before handlers run, which mirrors OnEmissorProntoEvent.
        /// </summary>
        protected virtual void OnEmissorCarregadoEvent()
        {
            Carregado = true;
            EmissorCarregadoEvent?.Invoke(this, EventArgs.Empty);
        }

        public IObservable<EventArgs> WhenEmissorCarregadoEvent
        {
            get { return Observable.Select(Observable.FromEventPattern<EventHandler, EventArgs>(h => EmissorCarregadoEvent += h, h => EmissorCarregadoEvent -= h), x => x.EventArgs); }
        }

        /// <summary>
        /// OnAlterouEstadoJornadaFiscalEvent raises this, and its bool argument is passed through
        /// to subscribers unchanged.
        /// </summary>
        public IObservable<bool> WhenAlterouEstadoJornadaFiscalAbertaEvent
        {
            get { return Observable.Select(Observable.FromEventPattern<EventHandler<bool>, bool>(h => AlterouEstadoJornadaFiscalAbertaEvent += h, h => AlterouEstadoJornadaFiscalAbertaEvent -= h), x => x.EventArgs); }
        }

        protected virtual void OnErroAoTransmitirDocumentoFiscalEvent(string mensagem)
        {
            ErroAoTransmitirDocumentoFiscalEvent?.Invoke(this, mensagem);
        }

        public IObservable<string> WhenErroAoTransmitirDocumentoFiscalEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler<string>, string>(h => ErroAoTransmitirDocumentoFiscalEvent += h, h => ErroAoTransmitirDocumentoFiscalEvent -= h),
                    x => x.EventArgs);
            }
        }

        /// <summary>
        /// Unlike OnErroAoTransmitirDocumentoFiscalEvent, which carries only a message string, this
        /// passes a full FalhaAoTransmitirDocumentoFiscalEventArgs object.
        /// </summary>
        protected virtual void OnFalhaAoTransmitirDocumentoFiscalEvent(FalhaAoTransmitirDocumentoFiscalEventArgs eventArgs)
        {
            FalhaAoTransmitirDocumentoFiscalEvent?.Invoke(this, eventArgs);
        }

        public IObservable<FalhaAoTransmitirDocumentoFiscalEventArgs> WhenFalhaAoTransmitirDocumentoFiscalEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler<FalhaAoTransmitirDocumentoFiscalEventArgs>, FalhaAoTransmitirDocumentoFiscalEventArgs>(h => FalhaAoTransmitirDocumentoFiscalEvent += h, h => FalhaAoTransmitirDocumentoFiscalEvent -= h),
                    x => x.EventArgs);
            }
        }

        protected virtual void OnAlterouEstadoJornadaFiscalEvent(bool e)
        {
            AlterouEstadoJornadaFiscalAbertaEvent?.Invoke(this, e);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// This replaces the buffer with the new lines instead of appending to it. The same holds
        /// for every Adicionar... method except InformacoesTransacao and TerminalPos.
        /// </summary>
        public void AdicionarRelatorioGerencialContraValePresente(IEnumerable<string> linhas)
        {
            ContraValePresente = linhas.ToListEmptyWhenNull();
        }

        public void AdicionarRelatorioGerencialContraVale(IEnumerable<string> linhas)
        {
            ContraVale = linhas.ToListEmptyWhenNull();
        }
        public void AdicionarRelatorioGerencialSeriaisVendidos(IEnumerable<Interfaces.IDadoEmissor> linhas)
        {
            SeriaisVendidos = linhas.ToListEmptyWhenNull();
        }

        public void AdicionarRelatorioGerencialInformacoesTransacao(IEnumerable<Interfaces.IDadoEmissor> linhas)
        {
            // This appends to whatever is already stored and builds a new list each time. For
            // example, 2 stored entries plus 3 new ones give a fresh list of 5, so anyone holding
            // the old list reference no longer sees updates.
            InformacoesTransacao = InformacoesTransacao.ToListEmptyWhenNull().Concat(linhas.ToListEmptyWhenNull()).ToList();
        }
        public void AdicionarRelatorioGerencialParcelamento(IEnumerable<Interfaces.IDadoEmissor> linhas)
        {
            Parcelamento = linhas.ToListEmptyWhenNull();
        }

        public void AdicionarDadosRelatorioCarne(Infraestrutura.Reports.Models.DadosRelatorioCarne40Colunas dadosRelatorioCarne)
        {
            DadosRelatorioCarne = dadosRelatorioCarne;
        }

        public void AdicionarRelatorioGerencialFarmaciaPopular(IEnumerable<string> linhas)
        {
            FarmaciaPopular = linhas.ToListEmptyWhenNull();
        }

        public void AdicionarRelatorioGerencialFarmaciaPbm(IEnumerable<string> linhas)
        {
            FarmaciaPbm = linhas.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Each entry is split on '\n', so ["A\nB", "C"] becomes ["A", "B", "C"]. The first batch,
        /// or any batch after the list was cleared, is simply copied. Each later batch is preceded
        /// by two blank lines and ComandoCortar, which keeps successive terminal receipts apart in
        /// the one buffer.
        /// </summary>
        public void AdicionarRelatorioGerencialTerminalPos(IEnumerable<string> linhas)
        {
            var linhasImprimir = linhas.SelectMany(linha => linha.Split('\n')).ToList();
            if (HelperObject.IsNull(ImpressoTerminalPos) || !ImpressoTerminalPos.Any())
            {
                ImpressoTerminalPos = new List<string>(linhasImprimir);
            }
            else
            {
                ImpressoTerminalPos.Add(string.Empty);
                ImpressoTerminalPos.Add(string.Empty);
                ImpressoTerminalPos.Add(ComandoCortar);
                foreach (var linha in linhasImprimir)
                {
                    ImpressoTerminalPos.Add(linha);
                }
            }
        }

        /// <summary>
        /// This is the character with code 27 followed by "m", and it is written between terminal
        /// receipts by AdicionarRelatorioGerencialTerminalPos.
        /// </summary>
        private string ComandoCortar => Convert.ToString((char)27) + "m";

        /// <summary>
        /// Each call is dispatched to the subclass in this fixed order. The buffers are not cleared
        /// here, so the caller must run LimparRelatoriosGerenciais afterwards or the same lines
        /// will print again at the next finalization.
        /// </summary>
        public virtual void ImprimirRelatoriosGerenciaisFinalizacao()
        {
            ImprimirRelatorioGerencialContraVale();
            ImprimirRelatorioGerencialContraValePresente();
            ImprimirRelatorioGerencialParcelamento();
            ImprimirRelatorioGerencialFarmaciaPopular();
            ImprimirRelatorioGerencialFarmaciaPbm();
            ImprimirRelatorioGerencialSeriaisVendidos();
            ImprimirRelatorioGerencialInformacoesTransacao();
            ImprimirRelatorioGerencialTerminalPos();
        }

        /// <summary>
        /// The ?. operator skips buffers that were never filled, and the carnê data is dropped by
        /// setting it to null rather than by clearing it.
        /// </summary>
        public void LimparRelatoriosGerenciais()
        {
            ContraVale?.Clear();
            ContraValePresente?.Clear();
            Parcelamento?.Clear();
            SeriaisVendidos?.Clear();
            LimparInformacoesTransacao();
            FarmaciaPopular?.Clear();
            FarmaciaPbm?.Clear();
            ImpressoTerminalPos?.Clear();
            DadosRelatorioCarne = null;
        }

        /// <summary>
        /// Subclasses can call this to reset only the transaction information. This matters because
        /// AdicionarRelatorioGerencialInformacoesTransacao keeps accumulating until something
        /// clears it.
        /// </summary>
        protected void LimparInformacoesTransacao()
        {
            InformacoesTransacao?.Clear();
        }

        public abstract void ImprimirRelatorioGerencialContraVale();

        public abstract void ImprimirRelatorioGerencialContraValePresente();

        /// <summary>
        /// The base does nothing for these report and preview requests, so an emitter that does not
        /// override them silently ignores them.
        /// </summary>
        public virtual void ImprimirRelatorioAfericoes(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioRetornoComunicacao(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioPerdaComunicacao(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioGerencialEstoqueFisicoCombustivel(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioDescontinuidadeEncerrante(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioPerdaCombustivel(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioGerencialFechamentoTurno(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioGerencialMesaContaCredito(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirConferenciaMesaConta(long numeroMesaConta, bool mostrarPreview)
        {
        }

        public virtual void ImprimirTotalizacaoConferenciaMesaConta(IEnumerable<long> numerosMesaConta, bool mostrarPreview)
        {
        }

        protected abstract void ImprimirRelatorioGerencialFarmaciaPopular();
        protected abstract void ImprimirRelatorioGerencialFarmaciaPbm();
        protected abstract void ImprimirRelatorioGerencialTerminalPos();
        public abstract void ImprimirRelatorioGerencialParcelamento();
        public abstract void ImprimirRelatorioGerencialSeriaisVendidos();
        public abstract void ImprimirRelatorioGerencialInformacoesTransacao();

        /// <summary>
        /// The base does not check for an open document. It always raises
        /// DocumentoFiscalCanceladoEvent with an empty identifier.
        /// </summary>
        public virtual void CancelarSeDocumentoAberto()
        {
            OnDocumentoFiscalCanceladoEvent(string.Empty);
        }

        public virtual void CancelarFinalizacao()
        {
        }

        public virtual void VerificarEstado()
        {
        }

        /// <summary>
        /// The base versions of these device queries return neutral values: 0 for counters, today's
        /// date for dates and an empty string for text.
        /// </summary>
        public virtual int RetornarNumeroSequencialEcf()
        {
            return default(int);
        }
        public virtual DateTime RetornarDataMovimento()
        {
            return DateTime.Today;
        }

        public virtual string RetornarNumeroFabricacao()
        {
            return string.Empty;
        }

        public virtual string RetornarMfAdicional()
        {
            return string.Empty;
        }

        public virtual string RetornarModelo()
        {
            return string.Empty;
        }

        public virtual string RetornarMarcaEcf()
        {
            return string.Empty;
        }

        public virtual int RetornarNumeroUsuario()
        {
            return default(int);
        }

        public virtual int RetornarContadorOrdemOperacao()
        {
            return default(int);
        }

        public virtual int RetornarContadorCupomFiscal()
        {
            return default(int);
        }

        public virtual int RetornarContadorGeralNaoFiscal()
        {
            return default(int);
        }

        public virtual DateTime RetornarDataEmissao()
        {
            return DateTime.Today;
        }

        public virtual string RetornarChaveAcesso()
        {
            return string.Empty;
        }

        public virtual string RetornarSerie()
        {
            return string.Empty;
        }

        public IObservable<string> WhenDocumentoFiscalCanceladoEvent
        {
            get
            {
                return Observable.Select(
                    Observable.FromEventPattern<EventHandler<string>, string>(h => DocumentoFiscalCanceladoEvent += h, h => DocumentoFiscalCanceladoEvent -= h),
                    x => x.EventArgs);
            }
        }

        /// <summary>
        /// The default identifier is null, but CancelarSeDocumentoAberto passes an empty string, so
        /// subscribers can receive either one.
        /// </summary>
        protected void OnDocumentoFiscalCanceladoEvent(string identificadorDocumento = null)
        {
            DocumentoFiscalCanceladoEvent?.Invoke(this, identificadorDocumento);
        }

        /// <summary>
        /// Work runs inside _service.Canal for IPostoCombustivelModuleService. Supply Ids are
        /// projected lazily and only enumerated when the callback runs, and 0L is passed as the
        /// second argument.
        /// </summary>
        public virtual void AtualizarStatusAbastecimentoVendidos(IEnumerable<IAbastecimento> abastecimentosVendidos)
        {
            _service.Canal<IPostoCombustivelModuleService>(x => { x.AtualizarStatusAbastecimentosEmitidoNotaFiscal(abastecimentosVendidos.Select(a => a.Id), 0L); });
        }

        public virtual void AtualizarImpressoComprovanteAbastecimento(IAbastecimento abastecimento)
        {
            _service.Canal<IPostoCombustivelModuleService>(x =>
            {
                x.AtualizarImpressoComprovanteAbastecimento(abastecimento.Id);
            });
        }

        public virtual void ExcluirAbastecimentos(IEnumerable<IAbastecimento> abastecimentos)
        {
            _service.Canal<IPostoCombustivelModuleService>(x => { x.ExcluirAbastecimento(abastecimentos.Select(a => a.Id)); });
        }

        /// <summary>
        /// The base emits nothing for these requests, and subclasses provide the actual emission.
        /// </summary>
        public virtual void EmitirDocumentoFiscalAbastecimentos(params IAbastecimento[] abastecimentosPendentes)
        {
        }

        public virtual void EmitirDocumentoFiscalItemFinanceiro(decimal valor, bool finalizadoEmCarteiraDigital, bool finalizadoEmCarteiraDigitalTef, bool finalizadoEmTerminalPos,
            InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital, InformacaoTransacaoTef informacaoTransacaoTef, PagamentoTransacaoDto pagamentoTransacao)
        {
        }

        public virtual void EmitirDocumentoFiscalAbastecimentosFechamentoTurno(Action voltarAction, Action verificarPendenciasAction, IAbastecimento[] abastecimentosPendentes)
        {
        }

        public virtual void EmitirDocumentoFiscal(IEnumerable<ItemDocumentoFiscal> itens, Aggregates.ConsumidorLocal consumidor = null, AcrescimoDesconto acrescimoDesconto = null, params Interfaces.IMensagemPromocional[] mensagensPromocionais)
        {
        }

        public virtual bool VerificarReducaoZPendente()
        {
            return false;
        }

        public virtual bool VerificarReducaoZEmitidaHoje()
        {
            return false;
        }

        public virtual bool VerificarJornadaFiscalFechada()
        {
            return false;
        }

        /// <summary>
        /// The base treats the document as closed only when no pre-document is passed, so any
        /// non-null argument returns false.
        /// </summary>
        public virtual bool VerificarDocumentoFiscalFechado(Aggregates.PreDocumentoFiscal preDocumentoFiscal = null)
        {
            return preDocumentoFiscal == null;
        }

        public virtual void AlterarTipoEmissao()
        {
        }

        public virtual void EmitirCupomDasPrevendas(IEnumerable<MovimentacaoDto> movimentacoes)
        {
        }
        /// <summary>
        /// By default, ISS discount is permitted.
        /// </summary>
        public virtual bool RetornarPermiteDescontoIss()
        {
            return true;
        }

        public virtual string RetornarNumeroSessao()
        {
            return string.Empty;
        }

        public virtual void ImprimirTotalizacaoPorEspecie(IEnumerable<string> linhas)
        {
        }

        public virtual void ImprimirRelatorioGerencialEncerrantes()
        {
        }
        #endregion

        /// <summary>
        /// Unlike calling OnEmissorAvisoEvent directly, this routes the raise through
        /// ThreadPrincipal.Executar, so warning handlers run in that context.
        /// </summary>
        public void MostrarAviso(string aviso)
        {
            ThreadPrincipal.Executar(() =>
            {
                OnEmissorAvisoEvent(aviso);
            });
        }

        public virtual void ImprimirRelatorioEncerrantesPorPeriodo(DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
        }

        public virtual void EfetivouPreDocumentoFiscal(Movimentacao movimentacao)
        {
        }

        /// <summary>
        /// Nothing happens for a null or empty list. Nothing happens either when the payable Shipay
        /// mode is off and ConfiguracaoShipay.Carregar() returns null. In payable mode only Ids
        /// that parse as a Guid are refunded; otherwise every Id is sent. Each refund is started
        /// without awaiting, so this returns before any refund completes, and each one later shows
        /// its own success or error dialog.
        /// </summary>
        public void EstornarPagamentosDigitais(IEnumerable<string> pagamentosIds)
        {
            if (pagamentosIds.IsNull() || !pagamentosIds.Any() || (!DadosSistema.UtilizarShipayDePagar && ConfiguracaoShipay.Carregar() == null))
            {
                return;
            }

            foreach (var pagamentoId in DadosSistema.UtilizarShipayDePagar ? pagamentosIds.Where(IdCobrancaDePagarValido) : pagamentosIds)
            {
                _shipayService.EstornarPagamento(pagamentoId).ContinueWith(task =>
                {
                    // On a fault, the dialog shows the message of the exception returned by
                    // GetLastException() and then returns, so the success dialog is skipped for
                    // this payment.
                    if (task.IsFaulted)
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            DialogoFactory.MostrarDialogoConfirma($"Ocorreu um erro ao solicitar o estorno do pagamento {pagamentoId}: {task.Exception.GetLastException().Message}", false, HorizontalAlignment.Center);
                        });
                        return;
                    }

                    ThreadPrincipal.Executar(() =>
                    {
                        DialogoFactory.MostrarDialogoConfirma("Pagamento digital cancelado com sucesso.", false, HorizontalAlignment.Center);
                    });
                });
            }
        }

        /// <summary>
        /// This filters Ids in payable mode. For example, "abc" fails and is skipped, while a
        /// standard hyphenated 36-character GUID string passes.
        /// </summary>
        private static bool IdCobrancaDePagarValido(string id)
        {
            Guid guid;
            return Guid.TryParse(id, out guid);
        }

        public virtual void ImprimirRelatorioGerencialAbastecimentosPendentes(IEnumerable<string> linhas)
        {
        }
        /// <summary>
        /// These services are assigned once in the constructor without null checks. Each is used
        /// only by the methods that need it: fuel supplies, digital refunds or TEF cancellation.
        /// </summary>
        private readonly IWService _service;
        private readonly Interfaces.IShipayService _shipayService;
        private readonly Interfaces.ITefService _tefService;

        protected EmissorService(IWService service, Interfaces.IShipayService shipayService, Interfaces.ITefService tefService)
        {
            _service = service;
            _shipayService = shipayService;
            _tefService = tefService;
        }

        /// <summary>
        /// The loader is shown first, and the finally block hides it on every path, including the
        /// early returns. The method stops when the list is null or empty, or when every entry has
        /// an empty Nsu. Otherwise each entry is passed to _tefService.Cnc with its network, Nsu,
        /// today's date, its value and true. The boolean result picks which dialog appears, and a
        /// dialog is shown once per entry.
        /// </summary>
        public void CancelarTransacaoTef(IEnumerable<InformacaoTransacao> informacoesTransacoes)
        {
            try
            {
                ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Cancelando transações do TEF..."); });
                if (!informacoesTransacoes.IsNotNull() || !informacoesTransacoes.Any())
                {
                    return;
                }

                if (informacoesTransacoes.All(x => x.Nsu.IsNullOrEmpty()))
                {
                    return;
                }

                foreach (var informacaoTransacaoTef in informacoesTransacoes)
                {
                    if (_tefService.Cnc(informacaoTransacaoTef.Rede,
                        informacaoTransacaoTef.Nsu,
                        DateTime.Today,
                        informacaoTransacaoTef.Valor,
                        true))
                    {
                        // Unlike the loader calls, these dialogs are opened directly on the
                        // current thread rather than through ThreadPrincipal.Executar.
                        DialogoFactory.MostrarDialogoConfirma("Transação de TEF cancelada com sucesso.", false, HorizontalAlignment.Center);

                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma("Não foi possível cancelar a transação de TEF.", false, HorizontalAlignment.Center);
                    }
                }
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }

        }
    }
}
