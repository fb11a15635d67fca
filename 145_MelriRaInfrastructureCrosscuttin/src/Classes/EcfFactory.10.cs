/*
 * Exposes eleven public events on the generic EcfFactory. Each event is stored in its own delegate
 * field, and its add and remove accessors are written as lock-free compare-and-swap loops. To
 * subscribe or unsubscribe, an accessor builds a new immutable delegate from the field's current
 * value. It installs that delegate only if no other thread changed the field in the meantime, and
 * retries otherwise. The "Antes" events use the non-generic EventHandler, while each "Depois"
 * event uses its own argument type from the Events namespace.
 */
using System;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        #region Events

        /// <summary>
        /// Subscribers to this event are kept in WP7uxtGM6c, and only these two accessors write
        /// that field in this file.
        /// </summary>
        public event EventHandler AntesEmitirLeituraMemoriaFiscalEvent
        {
            // Delegates are immutable, so adding builds a new combined list rather than changing
            // the old one; a raiser that already copied the field keeps invoking the old list.
            add
            {
                // Snapshot of the field; on a retry it is replaced by whatever CompareExchange
                // found, so each pass starts from the latest list.
                EventHandler current = WP7uxtGM6c, previous;
                do
                {
                    previous = current;
                    // CompareExchange writes the new delegate only if the field still holds
                    // previous, and it returns what was there. Example: thread A reads null and
                    // builds [a], but thread B installs [b] first; A's exchange fails and returns
                    // [b], so A loops and installs [b, a] instead of overwriting b.
                    current = Interlocked.CompareExchange(ref WP7uxtGM6c, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            // Removal uses the same retry pattern, so a concurrent add is not lost by writing back
            // a stale list.
            remove
            {
                EventHandler current = WP7uxtGM6c, previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last occurrence of value. If value is not
                    // subscribed, the list comes back unchanged; removing the only handler yields
                    // null, which leaves the event with no subscribers.
                    current = Interlocked.CompareExchange(ref WP7uxtGM6c, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Handlers receive EcfDepoisEmitirLeituraMemoriaFiscalEventArgs and are kept in
        /// ddputNdFLQ.
        /// </summary>
        public event EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs> DepoisEmitirLeituraMemoriaFiscalEvent
        {
            add
            {
                EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs> current = ddputNdFLQ, previous;
                do
                {
                    previous = current;
                    // The cast is needed because Combine returns the base Delegate type. Combine
                    // with a null previous simply returns value, so the first subscriber needs no
                    // special case; a null value returns previous unchanged.
                    current = Interlocked.CompareExchange(ref ddputNdFLQ, (EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs>)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs> current = ddputNdFLQ, previous;
                do
                {
                    previous = current;
                    // If another thread changes ddputNdFLQ between the read and the exchange, the
                    // loop recomputes the removal against the newer list.
                    current = Interlocked.CompareExchange(ref ddputNdFLQ, (EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs>)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Stored in UgLuvVNISa; its handlers use the non-generic EventHandler signature.
        /// </summary>
        public event EventHandler AntesGerarArquivoMemoriaFiscalEvent
        {
            add
            {
                EventHandler current = UgLuvVNISa, previous;
                do
                {
                    previous = current;
                    // Subscribing the same handler twice is allowed: Combine appends it again and
                    // it runs twice per raise, so each subscription needs its own removal.
                    current = Interlocked.CompareExchange(ref UgLuvVNISa, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler current = UgLuvVNISa, previous;
                do
                {
                    previous = current;
                    // No lock is taken here, so callers never block; a thread that loses the race
                    // allocates one new delegate and tries again.
                    current = Interlocked.CompareExchange(ref UgLuvVNISa, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Handlers receive EcfDepoisGerarArquivoMemoriaFiscalEventArgs and are kept in gnoups302J,
        /// a field separate from the matching Antes event.
        /// </summary>
        public event EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs> DepoisGerarArquivoMemoriaFiscalEvent
        {
            add
            {
                EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs> current = gnoups302J, previous;
                do
                {
                    previous = current;
                    // The cast cannot fail, since both operands already have this handler type or
                    // are null.
                    current = Interlocked.CompareExchange(ref gnoups302J, (EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs>)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs> current = gnoups302J, previous;
                do
                {
                    previous = current;
                    // Unsubscribing from an event with no handlers leaves gnoups302J null:
                    // Remove(null, value) returns null, and the exchange writes null back.
                    current = Interlocked.CompareExchange(ref gnoups302J, (EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs>)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Stored in H0luHqvuhI; the add and remove bodies differ only in Combine versus Remove, so
        /// a change to one should be mirrored in the other.
        /// </summary>
        public event EventHandler AntesGerarArquivoMemoriaFitaDetalheEvent
        {
            add
            {
                EventHandler current = H0luHqvuhI, previous;
                do
                {
                    previous = current;
                    // Example with handler h already present: previous is [h], Combine yields [h,
                    // value], and the exchange installs it only if H0luHqvuhI still holds [h].
                    current = Interlocked.CompareExchange(ref H0luHqvuhI, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler current = H0luHqvuhI, previous;
                do
                {
                    previous = current;
                    // Remove matches by delegate equality, so a separate delegate instance for the
                    // same method and target still removes the subscribed one.
                    current = Interlocked.CompareExchange(ref H0luHqvuhI, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Handlers receive EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs and are held in
        /// R9runqYLhK.
        /// </summary>
        public event EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs> DepoisGerarArquivoMemoriaFitaDetalheEvent
        {
            add
            {
                EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs> current = R9runqYLhK, previous;
                do
                {
                    previous = current;
                    // When the returned value differs from the snapshot, another thread wrote
                    // first, and the loop makes another pass with that value.
                    current = Interlocked.CompareExchange(ref R9runqYLhK, (EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs>)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs> current = R9runqYLhK, previous;
                do
                {
                    previous = current;
                    // A raise that already copied R9runqYLhK still calls a handler removed during
                    // it; only later raises see the shorter list.
                    current = Interlocked.CompareExchange(ref R9runqYLhK, (EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs>)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Held in FTau655hPM, with the non-generic handler type.
        /// </summary>
        public event EventHandler AntesGerarArquivoMemoriaTotalEvent
        {
            add
            {
                EventHandler current = FTau655hPM, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref FTau655hPM, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler current = FTau655hPM, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref FTau655hPM, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Handlers receive EcfDepoisGerarArquivoMemoriaTotalEventArgs and are held in Xu0uk2nDsx.
        /// </summary>
        public event EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs> DepoisGerarArquivoMemoriaTotalEvent
        {
            add
            {
                EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs> current = Xu0uk2nDsx, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref Xu0uk2nDsx, (EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs>)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs> current = Xu0uk2nDsx, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref Xu0uk2nDsx, (EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs>)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Held in UypuOQuegW; it is paired by name with the Espelho "Depois" event below, but the
        /// two use separate fields.
        /// </summary>
        public event EventHandler AntesGerarArquivoEspelhoMemoriaFitaDetalheEvent
        {
            add
            {
                EventHandler current = UypuOQuegW, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref UypuOQuegW, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler current = UypuOQuegW, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref UypuOQuegW, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Handlers receive EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs and are held in
        /// V8LuJ56Hpl.
        /// </summary>
        public event EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs> DepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent
        {
            add
            {
                EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs> current = V8LuJ56Hpl, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref V8LuJ56Hpl, (EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs>)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs> current = V8LuJ56Hpl, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref V8LuJ56Hpl, (EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs>)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// Held in cTduBFCQoa and written only by the accessors below, using the same retry loop as
        /// every other event here.
        /// </summary>
        public event EventHandler AntesGerarArquivoBinarioMemoriaFiscalEvent
        {
            add
            {
                EventHandler current = cTduBFCQoa, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref cTduBFCQoa, (EventHandler)Delegate.Combine(previous, value), previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler current = cTduBFCQoa, previous;
                do
                {
                    previous = current;
                    current = Interlocked.CompareExchange(ref cTduBFCQoa, (EventHandler)Delegate.Remove(previous, value), previous);
                } while (current != previous);
            }
        }

        #endregion
    }
}
