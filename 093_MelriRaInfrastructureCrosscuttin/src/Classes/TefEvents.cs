/*
 * Raises the card payment flow's events to the host and carries the host's answers back in the
 * same argument objects. Each OnX method calls its event's handlers synchronously, in the order
 * they were added, with this object as sender, so any answer written into e can be read once the
 * call returns. A WhenX property wraps its event with Observable.FromEvent, which drops the sender
 * and hands subscribers only e. Several events, such as the Antes, MudarEstado, mouse and keyboard
 * ones, have no observable form and can only be handled through the event itself.
 */
using System;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// The events of the card payment flow. Each OnXEvent raises XEvent with its arguments, whose
    /// handlers answer in them (Resultado, Retorno, Tratado, ...); WhenXEvent gives the same event
    /// as an observable, whose subscribers run at the raise like any handler.
    /// </summary>
    public class TefEvents : TefBase
    {
        /// <summary>
        /// A handler that sets Interromper in e leaves it there for the caller of
        /// OnAguardarRespEvent, since nothing copies e between handlers.
        /// </summary>
        public event AguardarRespEventHandler AguardarRespEvent;

        /// <summary>
        /// With no handlers the null-conditional call does nothing, so e keeps its constructor
        /// values and Interromper stays false. A handler that throws stops the handlers after it,
        /// and the exception reaches whoever called this method.
        /// </summary>
        public void OnAguardarRespEvent(TefAguardarRespEventArgs e) => AguardarRespEvent?.Invoke(this, e);

        /// <summary>
        /// Each read builds a new observable that attaches nothing until Subscribe. Every Subscribe
        /// adds its own handler and disposing that subscription removes it, so each subscriber must
        /// be disposed or it stays attached to the event.
        /// </summary>
        public IObservable<TefAguardarRespEventArgs> WhenAguardarRespEvent => Observable.FromEvent<AguardarRespEventHandler, TefAguardarRespEventArgs>(
            h => (sender, e) => h(e), h => AguardarRespEvent += h, h => AguardarRespEvent -= h);

        /// <summary>
        /// Has no WhenX form, so code that only uses observables never sees this event.
        /// </summary>
        public event AntesCancelarTransacoesEventHandler AntesCancelarTransacoesEvent;

        public void OnAntesCancelarTransacoesEvent(TefAntesCancelarTransacaoEventArgs e) => AntesCancelarTransacoesEvent?.Invoke(this, e);

        /// <summary>
        /// Handlers receive the TefReq itself, so a Gravar call inside a handler writes into that
        /// request's Conteudo.
        /// </summary>
        public event AntesFinalizarRequisicaoEventHandler AntesFinalizarRequisicaoEvent;

        public void OnAntesFinalizarRequisicaoEvent(TefAntesFinalizarRequisicaoEventArgs e) => AntesFinalizarRequisicaoEvent?.Invoke(this, e);

        /// <summary>
        /// Blocking here and clearing in LimparTecladoMouseEvent are separate raises, and nothing
        /// in this class pairs them.
        /// </summary>
        public event BloquearMouseTecladoEventHandler BloquearMouseTecladoEvent;

        public void OnBloquearMouseTecladoEvent(TefBloquearMouseTecladoEventArgs e) => BloquearMouseTecladoEvent?.Invoke(this, e);

        /// <summary>
        /// Printing events share one args object across all their handlers, so when two handlers
        /// answer, the one added last wins.
        /// </summary>
        public event ComandarEcfAbrirVinculadoEventHandler ComandarEcfAbrirVinculadoEvent;

        public void OnComandarEcfAbrirVinculadoEvent(TefComandarEcfAbrirVinculadoEventArgs e) => ComandarEcfAbrirVinculadoEvent?.Invoke(this, e);

        public IObservable<TefComandarEcfAbrirVinculadoEventArgs> WhenComandarEcfAbrirVinculadoEvent => Observable.FromEvent<ComandarEcfAbrirVinculadoEventHandler, TefComandarEcfAbrirVinculadoEventArgs>(
            h => (sender, e) => h(e), h => ComandarEcfAbrirVinculadoEvent += h, h => ComandarEcfAbrirVinculadoEvent -= h);

        /// <summary>
        /// The WhenComandarEcfEvent subscriber runs on the raising thread inside
        /// OnComandarEcfEvent, so slow work there delays the caller.
        /// </summary>
        public event ComandarEcfEventHandler ComandarEcfEvent;

        public void OnComandarEcfEvent(TefComandarEcfEventArgs e) => ComandarEcfEvent?.Invoke(this, e);

        public IObservable<TefComandarEcfEventArgs> WhenComandarEcfEvent => Observable.FromEvent<ComandarEcfEventHandler, TefComandarEcfEventArgs>(
            h => (sender, e) => h(e), h => ComandarEcfEvent += h, h => ComandarEcfEvent -= h);

        /// <summary>
        /// A receipt copy can go to the fiscal printer here or to the non-fiscal printer through
        /// ComandarNaoFiscalImprimirViaEvent; the caller picks which event to raise.
        /// </summary>
        public event ComandarEcfImprimirViaEventHandler ComandarEcfImprimirViaEvent;

        public void OnComandarEcfImprimirViaEvent(TefComandarEcfImprimirViaEventArgs e) => ComandarEcfImprimirViaEvent?.Invoke(this, e);

        public IObservable<TefComandarEcfImprimirViaEventArgs> WhenComandarEcfImprimirViaEvent => Observable.FromEvent<ComandarEcfImprimirViaEventHandler, TefComandarEcfImprimirViaEventArgs>(
            h => (sender, e) => h(e), h => ComandarEcfImprimirViaEvent += h, h => ComandarEcfImprimirViaEvent -= h);

        public event ComandarEcfPagamentoEventHandler ComandarEcfPagamentoEvent;

        public void OnComandarEcfPagamentoEvent(TefComandarEcfPagamentoEventArgs e) => ComandarEcfPagamentoEvent?.Invoke(this, e);

        public IObservable<TefComandarEcfPagamentoEventArgs> WhenComandarEcfPagamentoEvent => Observable.FromEvent<ComandarEcfPagamentoEventHandler, TefComandarEcfPagamentoEventArgs>(
            h => (sender, e) => h(e), h => ComandarEcfPagamentoEvent += h, h => ComandarEcfPagamentoEvent -= h);

        public event ComandarEcfSubtotalizaEventHandler ComandarEcfSubtotalizaEvent;

        public void OnComandarEcfSubtotalizaEvent(TefComandarEcfSubtotalizaEventArgs e) => ComandarEcfSubtotalizaEvent?.Invoke(this, e);

        public IObservable<TefComandarEcfSubtotalizaEventArgs> WhenComandarEcfSubtotalizaEvent => Observable.FromEvent<ComandarEcfSubtotalizaEventHandler, TefComandarEcfSubtotalizaEventArgs>(
            h => (sender, e) => h(e), h => ComandarEcfSubtotalizaEvent += h, h => ComandarEcfSubtotalizaEvent -= h);

        /// <summary>
        /// Counterpart of ComandarEcfEvent for a non-fiscal printer, with its own argument type.
        /// </summary>
        public event ComandarNaoFiscalEventHandler ComandarNaoFiscalEvent;

        public void OnComandarNaoFiscalEvent(TefComandarNaoFiscalEventArgs e) => ComandarNaoFiscalEvent?.Invoke(this, e);

        public IObservable<TefComandarNaoFiscalEventArgs> WhenComandarNaoFiscalEvent => Observable.FromEvent<ComandarNaoFiscalEventHandler, TefComandarNaoFiscalEventArgs>(
            h => (sender, e) => h(e), h => ComandarNaoFiscalEvent += h, h => ComandarNaoFiscalEvent -= h);

        public event ComandarNaoFiscalImprimirViaEventHandler ComandarNaoFiscalImprimirViaEvent;

        public void OnComandarNaoFiscalImprimirViaEvent(TefComandarNaoFiscalImprimirViaEventArgs e) => ComandarNaoFiscalImprimirViaEvent?.Invoke(this, e);

        public IObservable<TefComandarNaoFiscalImprimirViaEventArgs> WhenComandarNaoFiscalImprimirViaEvent => Observable.FromEvent<ComandarNaoFiscalImprimirViaEventHandler, TefComandarNaoFiscalImprimirViaEventArgs>(
            h => (sender, e) => h(e), h => ComandarNaoFiscalImprimirViaEvent += h, h => ComandarNaoFiscalImprimirViaEvent -= h);

        /// <summary>
        /// Carries no return value; only the args object can bring data back.
        /// </summary>
        public event DepoisCancelarTransacoesEventHandler DepoisCancelarTransacoesEvent;

        public void OnDepoisCancelarTransacoesEvent(TefDepoisCancelarTransacoesEventArgs e) => DepoisCancelarTransacoesEvent?.Invoke(this, e);

        public IObservable<TefDepoisCancelarTransacoesEventArgs> WhenDepoisCancelarTransacoesEvent => Observable.FromEvent<DepoisCancelarTransacoesEventHandler, TefDepoisCancelarTransacoesEventArgs>(
            h => (sender, e) => h(e), h => DepoisCancelarTransacoesEvent += h, h => DepoisCancelarTransacoesEvent -= h);

        public event DepoisConfirmarTransacoesEventHandler DepoisConfirmarTransacoesEvent;

        public void OnDepoisConfirmarTransacoesEvent(TefDepoisConfirmarTransacoesEventArgs e) => DepoisConfirmarTransacoesEvent?.Invoke(this, e);

        public IObservable<TefDepoisConfirmarTransacoesEventArgs> WhenDepoisConfirmarTransacoesEvent => Observable.FromEvent<DepoisConfirmarTransacoesEventHandler, TefDepoisConfirmarTransacoesEventArgs>(
            h => (sender, e) => h(e), h => DepoisConfirmarTransacoesEvent += h, h => DepoisConfirmarTransacoesEvent -= h);

        /// <summary>
        /// Handlers and WhenExibirMensagemEvent subscribers are called together on the same raise,
        /// in the order they were attached.
        /// </summary>
        public event ExibirMensagemEventHandler ExibirMensagemEvent;

        public void OnExibirMensagemEvent(TefExibirMensagemEventArgs e) => ExibirMensagemEvent?.Invoke(this, e);

        public IObservable<TefExibirMensagemEventArgs> WhenExibirMensagemEvent => Observable.FromEvent<ExibirMensagemEventHandler, TefExibirMensagemEventArgs>(
            h => (sender, e) => h(e), h => ExibirMensagemEvent += h, h => ExibirMensagemEvent -= h);

        /// <summary>
        /// Raised to ask for printer data; when no handler answers, e keeps its defaults and the
        /// caller reads those.
        /// </summary>
        public event InfoEcfEventHandler InfoEcfEvent;

        public void OnInfoEcfEvent(TefInfoEcfEventArgs e) => InfoEcfEvent?.Invoke(this, e);

        public IObservable<TefInfoEcfEventArgs> WhenInfoEcfEvent => Observable.FromEvent<InfoEcfEventHandler, TefInfoEcfEventArgs>(
            h => (sender, e) => h(e), h => InfoEcfEvent += h, h => InfoEcfEvent -= h);

        public event InfoNaoFiscalEventHandler InfoNaoFiscalEvent;

        public void OnInfoNaoFiscalEvent(TefInfoNaoFiscalEventArgs e) => InfoNaoFiscalEvent?.Invoke(this, e);

        public IObservable<TefInfoNaoFiscalEventArgs> WhenInfoNaoFiscalEvent => Observable.FromEvent<InfoNaoFiscalEventHandler, TefInfoNaoFiscalEventArgs>(
            h => (sender, e) => h(e), h => InfoNaoFiscalEvent += h, h => InfoNaoFiscalEvent -= h);

        /// <summary>
        /// The events from here to MudarEstadoResp have no observable form.
        /// </summary>
        public event LimparTecladoMouseEventHandler LimparTecladoMouseEvent;

        public void OnLimparTecladoMouseEvent(TefLimparTecladoMouseEventArgs e) => LimparTecladoMouseEvent?.Invoke(this, e);

        /// <summary>
        /// Request and answer state changes are two separate events, so a host that wants both must
        /// attach to both.
        /// </summary>
        public event MudarEstadoReqEventHandler MudarEstadoReqEvent;

        public void OnMudarEstadoReqEvent(TefMudarEstadoReqEventArgs e) => MudarEstadoReqEvent?.Invoke(this, e);

        public event MudarEstadoRespEventHandler MudarEstadoRespEvent;

        public void OnMudarEstadoRespEvent(TefMudarEstadoRespEventArgs e) => MudarEstadoRespEvent?.Invoke(this, e);

        /// <summary>
        /// WhenPagamentoEvent hands subscribers only e, so they cannot reach the sender the way an
        /// event handler can.
        /// </summary>
        public event PagamentoEventHandler PagamentoEvent;

        public void OnPagamentoEvent(TefPagamentoEventArgs e) => PagamentoEvent?.Invoke(this, e);

        public IObservable<TefPagamentoEventArgs> WhenPagamentoEvent => Observable.FromEvent<PagamentoEventHandler, TefPagamentoEventArgs>(
            h => (sender, e) => h(e), h => PagamentoEvent += h, h => PagamentoEvent -= h);

        /// <summary>
        /// Only the event form exists; a host that handles nothing here gets no focus change from
        /// this class.
        /// </summary>
        public event RestaurarFocoAplicacaoEventHandler RestaurarFocoAplicacaoEvent;

        public void OnRestaurarFocoAplicacaoEvent(TefRestaurarFocoAplicacaoEventArgs e) => RestaurarFocoAplicacaoEvent?.Invoke(this, e);
    }
}
