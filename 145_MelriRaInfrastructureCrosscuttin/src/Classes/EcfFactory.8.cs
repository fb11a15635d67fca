/*
 * Declares eleven public events of EcfFactory<T>: Antes and Depois pairs for RegistrarItem,
 * Totalizar, EfetuarPagamento, Encerrar and Cancelar of the ComprovanteNaoFiscal, plus
 * AntesCancelarItemComprovanteNaoFiscalEvent. Each event is backed by its own delegate field.
 * Every add and remove accessor updates that field with the same lock-free loop. The loop takes a
 * snapshot of the field, builds a new delegate with Delegate.Combine or Delegate.Remove, and
 * publishes it with Interlocked.CompareExchange, retrying until no other thread has changed the
 * field in between. Antes events take plain EventHandler subscribers, while Depois events use
 * EventHandler with a typed argument class.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using System.Threading;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler AntesRegistrarItemComprovanteNaoFiscalEvent
        {
            // Subscribes without a lock. Delegates are immutable, so Combine always builds a new
            // instance and never changes the one other threads may be reading or invoking.
            add
            {
                // Starting snapshot of the field. Later passes of the loop reuse the value
                // returned by CompareExchange instead of reading the field again.
                EventHandler atual = l9iaXGjOJi;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    // If anterior is null (no subscribers yet), Combine returns value itself. If
                    // value is null, it returns anterior unchanged, so the exchange that follows
                    // succeeds as a no-op.
                    EventHandler novo = (EventHandler)Delegate.Combine(anterior, value);
                    // CompareExchange writes novo only if the field still holds anterior, and it
                    // returns what the field held. The loop ends when that returned reference
                    // equals the snapshot. Example: the field holds A, this thread builds A+B, and
                    // another thread meanwhile stores A+C. The exchange then returns A+C and
                    // writes nothing, so the next pass combines A+C with B and succeeds.
                    atual = Interlocked.CompareExchange(ref l9iaXGjOJi, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            // Unsubscribes with the same compare-and-swap retry as add, so concurrent adds and
            // removes on this event never lose each other's changes.
            remove
            {
                EventHandler atual = l9iaXGjOJi;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    // Delegate.Remove drops only the last occurrence of value from the invocation
                    // list. Removing a handler that is not subscribed returns anterior unchanged,
                    // and removing the only handler yields null.
                    EventHandler novo = (EventHandler)Delegate.Remove(anterior, value);
                    // The casts to object in the loop condition force a reference comparison. That
                    // matches the identity check CompareExchange itself performs, which delegate
                    // equality operators do not.
                    atual = Interlocked.CompareExchange(ref l9iaXGjOJi, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> DepoisRegistrarItemComprovanteNaoFiscalEvent
        {
            add
            {
                // Same loop for the typed Depois event. The field type must match the event's
                // generic argument exactly, or the ref passed to CompareExchange would not
                // compile.
                EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> atual = Qr6aPWeTTF;
                EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    // Adding the same handler twice puts it in the list twice, so it runs twice
                    // when the event fires until it is removed twice.
                    EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs>)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref Qr6aPWeTTF, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> atual = Qr6aPWeTTF;
                EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    // Removing one of two identical subscriptions leaves the other in place,
                    // because Remove takes out a single occurrence.
                    EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs>)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref Qr6aPWeTTF, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler AntesTotalizarComprovanteNaoFiscalEvent
        {
            add
            {
                // Each event has its own field, so a retry here is caused only by concurrent
                // changes to this event, never by subscriptions to the others.
                EventHandler atual = fUqaEpRmDA;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Combine(anterior, value);
                    // Under contention the loop may build several discarded delegates before one
                    // exchange wins. Each failed pass costs only an allocation, not a block.
                    atual = Interlocked.CompareExchange(ref fUqaEpRmDA, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler atual = fUqaEpRmDA;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    // After the last handler is removed, the field is null again, and a later add
                    // starts over from an empty list.
                    EventHandler novo = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref fUqaEpRmDA, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> DepoisTotalizarComprovanteNaoFiscalEvent
        {
            add
            {
                // Typed handler list for DepoisTotalizarComprovanteNaoFiscalEvent, kept separate
                // from its Antes counterpart, so subscribing to one does not subscribe to the
                // other.
                EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> atual = MciarPuKev;
                EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs>)Delegate.Combine(anterior, value);
                    // Success publishes the whole new invocation list in one reference write. A
                    // thread that reads the field at any moment sees either the old list or the
                    // new one.
                    atual = Interlocked.CompareExchange(ref MciarPuKev, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> atual = MciarPuKev;
                EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    // A null value leaves the list as it was. The exchange then stores the same
                    // reference back and the loop ends after one pass.
                    EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs>)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref MciarPuKev, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler AntesEfetuarPagamentoComprovanteNaoFiscalEvent
        {
            add
            {
                // Same pattern for the Antes payment hook. Only the backing field differs from the
                // other Antes events.
                EventHandler atual = J2WazVAoBX;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Combine(anterior, value);
                    // The snapshot taken before the loop can go stale. Correctness depends on
                    // CompareExchange rejecting it, not on the initial read being current.
                    atual = Interlocked.CompareExchange(ref J2WazVAoBX, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler atual = J2WazVAoBX;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref J2WazVAoBX, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> DepoisEfetuarPagamentoComprovanteNaoFiscalEvent
        {
            add
            {
                // Typed Depois payment handlers. Their arguments are
                // EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs, so subscribers must
                // match that signature.
                EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> atual = TSQubcowRq;
                EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs>)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref TSQubcowRq, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> atual = TSQubcowRq;
                EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs>)Delegate.Remove(anterior, value);
                    // Concurrent removes of different handlers both succeed. Whichever exchange
                    // fails retries against the list the other one published.
                    atual = Interlocked.CompareExchange(ref TSQubcowRq, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler AntesEncerrarComprovanteNaoFiscalEvent
        {
            add
            {
                // Same retry loop for the Antes hook of Encerrar.
                EventHandler atual = vgqu4TMY4y;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref vgqu4TMY4y, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler atual = vgqu4TMY4y;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref vgqu4TMY4y, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> DepoisEncerrarComprovanteNaoFiscalEvent
        {
            add
            {
                // Typed Depois hook of Encerrar. Subscriptions change only through this add and
                // remove pair.
                EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> atual = rxluosT2uV;
                EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs>)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref rxluosT2uV, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> atual = rxluosT2uV;
                EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs>)Delegate.Remove(anterior, value);
                    // The loop ends only when the field held exactly the snapshot at the moment of
                    // the exchange.
                    atual = Interlocked.CompareExchange(ref rxluosT2uV, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler AntesCancelarComprovanteNaoFiscalEvent
        {
            add
            {
                // Same pattern for the Antes hook of Cancelar, with its own field.
                EventHandler atual = EPMuUOp03u;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref EPMuUOp03u, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler atual = EPMuUOp03u;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Remove(anterior, value);
                    atual = Interlocked.CompareExchange(ref EPMuUOp03u, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> DepoisCancelarComprovanteNaoFiscalEvent
        {
            add
            {
                // Typed Depois hook of Cancelar. Its argument class is
                // EcfDepoisCancelarComprovanteNaoFiscalEventArgs.
                EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> atual = NZfuyUQIND;
                EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs>)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref NZfuyUQIND, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> atual = NZfuyUQIND;
                EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> anterior;
                do
                {
                    anterior = atual;
                    EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> novo = (EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs>)Delegate.Remove(anterior, value);
                    // Subscriptions here are independent of those for
                    // AntesCancelarComprovanteNaoFiscalEvent.
                    atual = Interlocked.CompareExchange(ref NZfuyUQIND, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
        /// <summary>
        /// Evento
        /// </summary>
        public event EventHandler AntesCancelarItemComprovanteNaoFiscalEvent
        {
            add
            {
                // Handler list for AntesCancelarItemComprovanteNaoFiscalEvent. It uses the same
                // lock-free loop as every other event here.
                EventHandler atual = OSAuMWTKCL;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Combine(anterior, value);
                    atual = Interlocked.CompareExchange(ref OSAuMWTKCL, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
            remove
            {
                EventHandler atual = OSAuMWTKCL;
                EventHandler anterior;
                do
                {
                    anterior = atual;
                    EventHandler novo = (EventHandler)Delegate.Remove(anterior, value);
                    // Repeated removal of a handler that is already gone is harmless. Remove
                    // returns the list unchanged and the exchange succeeds on the first pass.
                    atual = Interlocked.CompareExchange(ref OSAuMWTKCL, novo, anterior);
                } while ((object)atual != (object)anterior);
            }
        }
    }
}
