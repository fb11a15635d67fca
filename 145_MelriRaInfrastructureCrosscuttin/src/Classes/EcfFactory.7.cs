/*
 * Holds the subscription side of the fiscal-printer lifecycle events that the factory exposes:
 * before and after totalling, paying, closing and cancelling a coupon, cancelling an item, and
 * opening a non-fiscal receipt. Every add and remove accessor follows the same lock-free pattern:
 * read the current delegate from its backing field, build a new combined or reduced delegate, and
 * publish it with Interlocked.CompareExchange, retrying if another thread changed the field in
 * between. Because delegates are immutable, a reader of a backing field always sees a complete
 * invocation list, never one half-updated.
 */
using System;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
	    #region Implementation of IEcfFactory

        #region Eventos

		/// <summary>
		/// Raised after the coupon is totalled; subscribers get an
		/// EcfDepoisTotalizarCupomFiscalEventArgs instance rather than plain EventArgs.
		/// </summary>
		public event EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> DepoisTotalizarCupomFiscalEvent
		{
			add
			{
				// Snapshot of the backing field taken before the loop; each retry refreshes it
				// from the value CompareExchange returns instead of rereading the field.
				EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> evt = ianaT1l87c;
				EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> @ecfDepoisTotalizarCupomFiscalEventArgs;
				// Retry loop: the new list is built from a snapshot, so it may only be stored if
				// no other subscriber changed the field after that snapshot was taken.
				do
				{
					@ecfDepoisTotalizarCupomFiscalEventArgs = evt;
					// Combine never mutates its arguments; it returns a new delegate. With a null
					// snapshot it returns value itself, and with a null value it returns the
					// snapshot, so subscribing null leaves the list as it was.
					EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs>)Delegate.Combine(@ecfDepoisTotalizarCupomFiscalEventArgs, value);
					// Stores value2 only if the field still equals the snapshot and returns
					// whatever the field held. Example: this thread snapshots null while another
					// thread stores handler B; the exchange fails and returns B, the loop retries
					// with B as the snapshot and stores B followed by this handler, so neither
					// subscription is lost.
					evt = Interlocked.CompareExchange(ref ianaT1l87c, value2, @ecfDepoisTotalizarCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisTotalizarCupomFiscalEventArgs);
			}
			// Unsubscription mirrors the add loop, using Delegate.Remove in place of Combine.
			remove
			{
				EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> evt = ianaT1l87c;
				EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> @ecfDepoisTotalizarCupomFiscalEventArgs;
				do
				{
					@ecfDepoisTotalizarCupomFiscalEventArgs = evt;
					// Remove drops the last occurrence of value's invocation list. Example: with
					// handlers A, B, A, removing A leaves A, B; removing a handler that is not
					// subscribed returns the snapshot unchanged, and removing the only handler
					// yields null.
					EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs>)Delegate.Remove(@ecfDepoisTotalizarCupomFiscalEventArgs, value);
					// The loop ends only once the exchange has applied this removal to the exact
					// list it was computed from.
					evt = Interlocked.CompareExchange(ref ianaT1l87c, value2, @ecfDepoisTotalizarCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisTotalizarCupomFiscalEventArgs);
			}
		}
		
		/// <summary>
		/// Raised before a payment is applied to the coupon; its accessors use the same
		/// compare-and-swap loop on their own backing field.
		/// </summary>
		public event EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> AntesEfetuarPagamentoCupomFiscalEvent
		{
			add
			{
				EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> evt = NTvaGl6XrH;
				EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> @ecfAntesEfetuarPagamentoCupomFiscalEventArgs;
				do
				{
					@ecfAntesEfetuarPagamentoCupomFiscalEventArgs = evt;
					// The cast is required because Delegate.Combine is typed to return Delegate,
					// not the generic handler type.
					EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> value2 = (EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs>)Delegate.Combine(@ecfAntesEfetuarPagamentoCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref NTvaGl6XrH, value2, @ecfAntesEfetuarPagamentoCupomFiscalEventArgs);
				}
				while (evt != @ecfAntesEfetuarPagamentoCupomFiscalEventArgs);
			}
			remove
			{
				EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> evt = NTvaGl6XrH;
				EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> @ecfAntesEfetuarPagamentoCupomFiscalEventArgs;
				do
				{
					@ecfAntesEfetuarPagamentoCupomFiscalEventArgs = evt;
					EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> value2 = (EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs>)Delegate.Remove(@ecfAntesEfetuarPagamentoCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref NTvaGl6XrH, value2, @ecfAntesEfetuarPagamentoCupomFiscalEventArgs);
				}
				while (evt != @ecfAntesEfetuarPagamentoCupomFiscalEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after a payment; subscriptions are kept in a separate backing field, so adding
		/// here never contends with the before-payment event.
		/// </summary>
		public event EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> DepoisEfetuarPagamentoCupomFiscalEvent
		{
			add
			{
				EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> evt = hkaafiP6sp;
				EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> @ecfDepoisEfetuarPagamentoCupomFiscalEventArgs;
				do
				{
					@ecfDepoisEfetuarPagamentoCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs>)Delegate.Combine(@ecfDepoisEfetuarPagamentoCupomFiscalEventArgs, value);
					// A failed exchange returns the current list, which becomes the next snapshot,
					// so this loop never blocks and retries only while other threads keep winning.
					evt = Interlocked.CompareExchange(ref hkaafiP6sp, value2, @ecfDepoisEfetuarPagamentoCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisEfetuarPagamentoCupomFiscalEventArgs);
			}
			remove
			{
				EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> evt = hkaafiP6sp;
				EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> @ecfDepoisEfetuarPagamentoCupomFiscalEventArgs;
				do
				{
					@ecfDepoisEfetuarPagamentoCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs>)Delegate.Remove(@ecfDepoisEfetuarPagamentoCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref hkaafiP6sp, value2, @ecfDepoisEfetuarPagamentoCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisEfetuarPagamentoCupomFiscalEventArgs);
			}
		}

		/// <summary>
		/// Uses the non-generic EventHandler, so handlers of the before-closing step receive plain
		/// EventArgs with no event-specific data.
		/// </summary>
		public event EventHandler AntesEncerrarCupomFiscalEvent
		{
			add
			{
				EventHandler evt = qqaaQl3thP;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					// The same Combine rules apply: a null field plus value yields value, so the
					// first subscriber becomes the whole list.
					EventHandler value2 = (EventHandler)Delegate.Combine(@eventHandler, value);
					evt = Interlocked.CompareExchange(ref qqaaQl3thP, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
			remove
			{
				EventHandler evt = qqaaQl3thP;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					// Removing the last remaining handler leaves the field null, the same state it
					// has before anyone subscribes.
					EventHandler value2 = (EventHandler)Delegate.Remove(@eventHandler, value);
					evt = Interlocked.CompareExchange(ref qqaaQl3thP, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
		}
		
		/// <summary>
		/// Raised after the coupon is closed, carrying EcfDepoisEncerrarCupomFiscalEventArgs to its
		/// handlers.
		/// </summary>
		public event EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> DepoisEncerrarCupomFiscalEvent
		{
			add
			{
				EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> evt = poTaK5pfBV;
				EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> @ecfDepoisEncerrarCupomFiscalEventArgs;
				do
				{
					@ecfDepoisEncerrarCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs>)Delegate.Combine(@ecfDepoisEncerrarCupomFiscalEventArgs, value);
					// Because the comparison is by reference, a field reset to an equal but
					// different delegate instance still counts as a change and forces a retry.
					evt = Interlocked.CompareExchange(ref poTaK5pfBV, value2, @ecfDepoisEncerrarCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisEncerrarCupomFiscalEventArgs);
			}
			remove
			{
				EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> evt = poTaK5pfBV;
				EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> @ecfDepoisEncerrarCupomFiscalEventArgs;
				do
				{
					@ecfDepoisEncerrarCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs>)Delegate.Remove(@ecfDepoisEncerrarCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref poTaK5pfBV, value2, @ecfDepoisEncerrarCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisEncerrarCupomFiscalEventArgs);
			}
		}
		
		/// <summary>
		/// Before-cancel notification; like the other "before" events here that use plain
		/// EventHandler, it passes no cancel-specific data.
		/// </summary>
		public event EventHandler AntesCancelarCupomFiscalEvent
		{
			add
			{
				EventHandler evt = BExa85ZBUY;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					EventHandler value2 = (EventHandler)Delegate.Combine(@eventHandler, value);
					// Each event owns its backing field, so this exchange touches only the
					// before-cancel subscriptions.
					evt = Interlocked.CompareExchange(ref BExa85ZBUY, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
			remove
			{
				EventHandler evt = BExa85ZBUY;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					EventHandler value2 = (EventHandler)Delegate.Remove(@eventHandler, value);
					evt = Interlocked.CompareExchange(ref BExa85ZBUY, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
		}
		
		/// <summary>
		/// Raised after a coupon is cancelled, with EcfDepoisCancelarCupomFiscalEventArgs as its
		/// payload.
		/// </summary>
		public event EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> DepoisCancelarCupomFiscalEvent
		{
			add
			{
				EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> evt = xH5aiyDRD5;
				EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> @ecfDepoisCancelarCupomFiscalEventArgs;
				do
				{
					@ecfDepoisCancelarCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisCancelarCupomFiscalEventArgs>)Delegate.Combine(@ecfDepoisCancelarCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref xH5aiyDRD5, value2, @ecfDepoisCancelarCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisCancelarCupomFiscalEventArgs);
			}
			remove
			{
				EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> evt = xH5aiyDRD5;
				EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> @ecfDepoisCancelarCupomFiscalEventArgs;
				do
				{
					@ecfDepoisCancelarCupomFiscalEventArgs = evt;
					// Removing a handler that was subscribed twice takes out only one copy, so it
					// must be removed once per subscription.
					EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisCancelarCupomFiscalEventArgs>)Delegate.Remove(@ecfDepoisCancelarCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref xH5aiyDRD5, value2, @ecfDepoisCancelarCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisCancelarCupomFiscalEventArgs);
			}
		}
		
		/// <summary>
		/// Before-cancel-item notification with plain EventArgs.
		/// </summary>
		public event EventHandler AntesCancelarItemCupomFiscalEvent
		{
			add
			{
				EventHandler evt = RuCaAuA9iK;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					EventHandler value2 = (EventHandler)Delegate.Combine(@eventHandler, value);
					// The same retry rule holds: value2 is discarded and rebuilt whenever the
					// returned field differs from the snapshot.
					evt = Interlocked.CompareExchange(ref RuCaAuA9iK, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
			remove
			{
				EventHandler evt = RuCaAuA9iK;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					EventHandler value2 = (EventHandler)Delegate.Remove(@eventHandler, value);
					evt = Interlocked.CompareExchange(ref RuCaAuA9iK, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
		}
		
		/// <summary>
		/// Raised after an item is cancelled, carrying EcfDepoisCancelarItemCupomFiscalEventArgs.
		/// </summary>
		public event EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> DepoisCancelarItemCupomFiscalEvent
		{
			add
			{
				EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> evt = SrVaS3C8db;
				EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> @ecfDepoisCancelarItemCupomFiscalEventArgs;
				do
				{
					@ecfDepoisCancelarItemCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs>)Delegate.Combine(@ecfDepoisCancelarItemCupomFiscalEventArgs, value);
					evt = Interlocked.CompareExchange(ref SrVaS3C8db, value2, @ecfDepoisCancelarItemCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisCancelarItemCupomFiscalEventArgs);
			}
			remove
			{
				EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> evt = SrVaS3C8db;
				EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> @ecfDepoisCancelarItemCupomFiscalEventArgs;
				do
				{
					@ecfDepoisCancelarItemCupomFiscalEventArgs = evt;
					EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> value2 = (EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs>)Delegate.Remove(@ecfDepoisCancelarItemCupomFiscalEventArgs, value);
					// Subscribers that unsubscribe concurrently with others still each see their
					// own removal applied, because every attempt starts from the latest published
					// list.
					evt = Interlocked.CompareExchange(ref SrVaS3C8db, value2, @ecfDepoisCancelarItemCupomFiscalEventArgs);
				}
				while (evt != @ecfDepoisCancelarItemCupomFiscalEventArgs);
			}
		}
		
		/// <summary>
		/// Before opening a non-fiscal receipt; handlers receive plain EventArgs.
		/// </summary>
		public event EventHandler AntesAbrirComprovanteNaoFiscalEvent
		{
			add
			{
				EventHandler evt = pZ9aC8N0k9;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					EventHandler value2 = (EventHandler)Delegate.Combine(@eventHandler, value);
					evt = Interlocked.CompareExchange(ref pZ9aC8N0k9, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
			remove
			{
				EventHandler evt = pZ9aC8N0k9;
				EventHandler @eventHandler;
				do
				{
					@eventHandler = evt;
					EventHandler value2 = (EventHandler)Delegate.Remove(@eventHandler, value);
					evt = Interlocked.CompareExchange(ref pZ9aC8N0k9, value2, @eventHandler);
				}
				while (evt != @eventHandler);
			}
		}
		
		/// <summary>
		/// After a non-fiscal receipt is opened, with EcfDepoisAbrirComprovanteNaoFiscalEventArgs
		/// as its payload.
		/// </summary>
		public event EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> DepoisAbrirComprovanteNaoFiscalEvent
		{
			add
			{
				EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> evt = U6jawIm0kS;
				EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> @ecfDepoisAbrirComprovanteNaoFiscalEventArgs;
				do
				{
					@ecfDepoisAbrirComprovanteNaoFiscalEventArgs = evt;
					EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> value2 = (EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs>)Delegate.Combine(@ecfDepoisAbrirComprovanteNaoFiscalEventArgs, value);
					// Combining appends value at the end, so handlers run in the order they
					// subscribed.
					evt = Interlocked.CompareExchange(ref U6jawIm0kS, value2, @ecfDepoisAbrirComprovanteNaoFiscalEventArgs);
				}
				while (evt != @ecfDepoisAbrirComprovanteNaoFiscalEventArgs);
			}
			remove
			{
				EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> evt = U6jawIm0kS;
				EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> @ecfDepoisAbrirComprovanteNaoFiscalEventArgs;
				do
				{
					@ecfDepoisAbrirComprovanteNaoFiscalEventArgs = evt;
					EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> value2 = (EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs>)Delegate.Remove(@ecfDepoisAbrirComprovanteNaoFiscalEventArgs, value);
					// As in every remove accessor here, the loop exits only when the field held
					// exactly the snapshot the reduced list was built from.
					evt = Interlocked.CompareExchange(ref U6jawIm0kS, value2, @ecfDepoisAbrirComprovanteNaoFiscalEventArgs);
				}
				while (evt != @ecfDepoisAbrirComprovanteNaoFiscalEventArgs);
			}
		}

		#endregion
	    #endregion
    }
}
