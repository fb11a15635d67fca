using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        /// <summary>
        /// These four events have no raiser methods in this class. Anything that subscribes to them
        /// is notified only if some other code raises them.
        /// </summary>
        public event EventHandler AntesCadastrarRelatorioGerencialEvent;
        public event EventHandler DepoisCadastrarRelatorioGerencialEvent;
        public event EventHandler AntesImprimirChequeEvent;
        public event EventHandler DepoisImprimirChequeEvent;

        /// <summary>
        /// Invoca o evento AntesInicializacaoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesInicializacaoEvent(EventArgs eventArgs)
        {
            // The delegate is copied to a local before the null test so that a subscriber removed
            // on another thread between the test and the call cannot leave a null reference to
            // invoke. The same copy-then-test pattern is repeated in every raiser below and should
            // be kept if any of them is rewritten.
            EventHandler handler = rB1aeIEbAe;

            // When nobody is subscribed, the call is skipped and the event arguments are simply
            // discarded. The raiser never fails for lack of listeners.
            if (handler != null)
            {
                // Handlers run synchronously on the caller's thread, in subscription order. An
                // exception thrown by one handler stops the remaining handlers and propagates out
                // of this method to the code that raised the event.
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisInicializacaoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisInicializacaoEvent(EventArgs eventArgs)
        {
            EventHandler handler = ISZax5u4Nk;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisCarregarDadosReducaoZEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisCarregarDadosReducaoZEvent(EcfDepoisCarregarDadosReducaoZEventArgs eventArgs)
        {
            // The event arguments are handed to every handler as the same instance. A change made
            // to them by one handler is seen by the handlers after it and by the caller once this
            // method returns.
            EventHandler<EcfDepoisCarregarDadosReducaoZEventArgs> handler = VKCuqEKojB;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesFinalizacaoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesFinalizacaoEvent(EventArgs eventArgs)
        {
            // Shutdown has a before-notice and an after-notice. Both are synchronous, so a slow
            // handler delays the shutdown work that follows the call.
            EventHandler handler = cklatNkNOQ;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisFinalizacaoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisFinalizacaoEvent(EventArgs eventArgs)
        {
            EventHandler handler = V73avTtu8E;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesVerificarEstadoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesVerificarEstadoEvent(EventArgs eventArgs)
        {
            // The before-status-check and after-status-check notices carry no data. Individual
            // status results are reported through their own events instead.
            EventHandler handler = T00apn9PNG;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisVerificarEstadoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisVerificarEstadoEvent(EventArgs eventArgs)
        {
            EventHandler handler = IFdaHxPcZZ;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DocumentoAbertoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDocumentoAbertoEvent(EcfDocumentoAbertoEventArgs eventArgs)
        {
            // DocumentoAbertoEvent and EstadoDocumentoAbertoEvent use different argument types. A
            // subscriber interested in open documents may need both.
            EventHandler<EcfDocumentoAbertoEventArgs> handler = DocumentoAbertoEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento LigadoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnLigadoEvent(BooleanEventArgs eventArgs)
        {
            // BooleanEventArgs carries a single flag, and several status raisers share it,
            // including those for power, paper, drawer, lid and Z reduction. Subscribers must tell
            // these raisers apart by the event they subscribed to, not by the type of the
            // arguments.
            EventHandler<BooleanEventArgs> handler = LigadoEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento ErroEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnErroEvent(EcfErroEventArgs eventArgs)
        {
            // Errors are reported through this event rather than thrown. If ErroEvent has no
            // subscriber, the error goes unnoticed by any listener.
            EventHandler<EcfErroEventArgs> handler = ErroEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento EstadoDocumentoAbertoEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnEstadoDocumentoAbertoEvent(EcfEstadoDocumentoAbertoEventArgs eventArgs)
        {
            EventHandler<EcfEstadoDocumentoAbertoEventArgs> handler = EstadoDocumentoAbertoEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento FimPapelEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnFimPapelEvent(BooleanEventArgs eventArgs)
        {
            // The end-of-paper, low-paper and paper-removal notices each use their own event. A
            // handler attached to only one of them sees none of the others.
            EventHandler<BooleanEventArgs> handler = FimPapelEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento GavetaAbertaEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnGavetaAbertaEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = GavetaAbertaEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AguardandoRetiradaDoPapelEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAguardandoRetiradaDoPapelEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = AguardandoRetiradaDoPapelEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento JornadaFiscalAbertaEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnJornadaFiscalAbertaEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = JornadaFiscalAbertaEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento PoucoPapelEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnPoucoPapelEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = PoucoPapelEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento ReducaoZEmitidaHojeEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnReducaoZEmitidaHojeEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = ReducaoZEmitidaHojeEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento ReducaoZPendenteEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnReducaoZPendenteEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = ReducaoZPendenteEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento TampaAbertaEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnTampaAbertaEvent(BooleanEventArgs eventArgs)
        {
            EventHandler<BooleanEventArgs> handler = TampaAbertaEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DataHoraEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDataHoraEvent(DataHoraEventArgs eventArgs)
        {
            // The date and time are delivered through dedicated arguments and raised like any
            // other status notice, synchronously to all subscribers.
            EventHandler<DataHoraEventArgs> handler = DataHoraEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesAbrirJornadaFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesAbrirJornadaFiscalEvent(EventArgs eventArgs)
        {
            // Opening a fiscal day has separate before-events for the normal case and for the case
            // after a Z reduction. A subscriber that must act on every opening has to attach to
            // both.
            EventHandler handler = AntesAbrirJornadaFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesAbrirJornadaFiscalAposReducaoZEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesAbrirJornadaFiscalAposReducaoZEvent(EventArgs eventArgs)
        {
            // This is the Z-reduction variant of the before-opening notice. It is raised through
            // its own method, so overriding OnAntesAbrirJornadaFiscalEvent does not affect it.
            EventHandler handler = AntesAbrirJornadaFiscalAposReducaoZEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisAbrirJornadaFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisAbrirJornadaFiscalEvent(EcfDepoisAbrirJornadaFiscalEventArgs eventArgs)
        {
            // The after-opening notices carry typed arguments, while the matching before-notices
            // carry plain EventArgs. A handler of the after-event therefore gets data that the
            // before-handler does not.
            EventHandler<EcfDepoisAbrirJornadaFiscalEventArgs> handler = DepoisAbrirJornadaFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisAbrirJornadaFiscalAposReducaoZEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisAbrirJornadaFiscalAposReducaoZEvent(EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs eventArgs)
        {
            // This after-opening raiser for the Z-reduction case uses a distinct argument type
            // from the normal after-opening event, so a single handler method cannot serve both
            // events.
            EventHandler<EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs> handler = DepoisAbrirJornadaFiscalAposReducaoZEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesAbrirCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesAbrirCupomFiscalEvent(EventArgs eventArgs)
        {
            // The sales receipt stages are exposed as before-and-after pairs: open, sell item,
            // item discount or surcharge, total, pay and close. Each before-event carries plain
            // EventArgs and each after-event carries typed arguments, except payment, where both
            // carry typed arguments.
            EventHandler handler = AntesAbrirCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisAbrirCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisAbrirCupomFiscalEvent(EcfDepoisAbrirCupomFiscalEventArgs eventArgs)
        {
            EventHandler<EcfDepoisAbrirCupomFiscalEventArgs> handler = DepoisAbrirCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesVenderCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesVenderCupomFiscalEvent(EventArgs eventArgs)
        {
            EventHandler handler = AntesVenderCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisVenderCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisVenderCupomFiscalEvent(EcfDepoisVenderCupomFiscalEventArgs eventArgs)
        {
            EventHandler<EcfDepoisVenderCupomFiscalEventArgs> handler = DepoisVenderCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesLancarDescontoAcrescimoItemCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesLancarDescontoAcrescimoItemCupomFiscalEvent(EventArgs eventArgs)
        {
            // The before-notice for an item discount or surcharge carries no data. A handler
            // cannot learn from it which item or what amount is involved.
            EventHandler handler = AntesLancarDescontoAcrescimoItemCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisLancarDescontoAcrescimoItemCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisLancarDescontoAcrescimoItemCupomFiscalEvent(EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs eventArgs)
        {
            EventHandler<EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs> handler = DepoisLancarDescontoAcrescimoItemCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesTotalizarCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesTotalizarCupomFiscalEvent(EventArgs eventArgs)
        {
            EventHandler handler = AntesTotalizarCupomFiscalEvent;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisTotalizarCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisTotalizarCupomFiscalEvent(EcfDepoisTotalizarCupomFiscalEventArgs eventArgs)
        {
            EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> handler = ianaT1l87c;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesEfetuarPagamentoCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesEfetuarPagamentoCupomFiscalEvent(EcfAntesEfetuarPagamentoCupomFiscalEventArgs eventArgs)
        {
            // This is the only before-event in the receipt sequence with typed arguments. Handlers
            // receive that instance before the payment step and can read its data, or change it if
            // the type allows.
            EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> handler = NTvaGl6XrH;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisEfetuarPagamentoCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisEfetuarPagamentoCupomFiscalEvent(EcfDepoisEfetuarPagamentoCupomFiscalEventArgs eventArgs)
        {
            EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> handler = hkaafiP6sp;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento AntesEncerrarCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnAntesEncerrarCupomFiscalEvent(EventArgs eventArgs)
        {
            // The before-notice for closing the receipt carries plain EventArgs, so handlers get
            // no information about the receipt from it.
            EventHandler handler = qqaaQl3thP;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Invoca o evento DepoisEncerrarCupomFiscalEvent.
        /// </summary>
        /// <param name="eventArgs">Argumentos do evento.</param>
        protected virtual void OnDepoisEncerrarCupomFiscalEvent(EcfDepoisEncerrarCupomFiscalEventArgs eventArgs)
        {
            // The close notice is the last in the receipt sequence raised through these methods.
            // Its arguments are the final typed data a subscriber receives for a receipt.
            EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> handler = poTaK5pfBV;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
    }
}
