/*
 * Declares events on the generic factory whose add and remove accessors keep their handlers in
 * separate delegate fields, one field per event. All accessors go through two shared helpers,
 * which rebuild the handler list and publish it with a lock-free compare-and-swap loop. If another
 * thread changes a field between the read and the write, the loop retries with the newer value, so
 * concurrent subscriptions are not lost. Events declared with plain EventHandler carry no data,
 * while the others carry their own argument types.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    /// <summary>
    /// 
    /// A classe EcfFactory define um processo de implementação para o dispositivo ECF.
    /// 
    /// </summary>
    /// <typeparam name="T"> Uma classe com assinatura para IEcfMarcaFactory.
    /// 
    /// </typeparam>
    /// <since> version 1.0.0 </since>
    /// 
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        public event EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs> DepoisGerarArquivoBinarioMemoriaFiscalEvent
        {
            // The field is passed by ref so that the helper can write the rebuilt delegate
            // straight back into it.
            add { AdicionarManipuladorEvento(ref X6PuIWWhoT, value); }
            remove { RemoverManipuladorEvento(ref X6PuIWWhoT, value); }
        }

        public event EventHandler AntesGerarArquivoBinarioMemoriaFitaDetalheEvent
        {
            add { AdicionarManipuladorEvento(ref t5Eu9UCNug, value); }
            remove { RemoverManipuladorEvento(ref t5Eu9UCNug, value); }
        }

        public event EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs> DepoisGerarArquivoBinarioMemoriaFitaDetalheEvent
        {
            add { AdicionarManipuladorEvento(ref WTMu7QpaGO, value); }
            remove { RemoverManipuladorEvento(ref WTMu7QpaGO, value); }
        }

        public event EventHandler<EcfDepoisCarregarDadosReducaoZEventArgs> DepoisCarregarDadosReducaoZEvent
        {
            add { AdicionarManipuladorEvento(ref VKCuqEKojB, value); }
            remove { RemoverManipuladorEvento(ref VKCuqEKojB, value); }
        }

        public event EventHandler AntesAbrirRelatorioGerencialEvent
        {
            add { AdicionarManipuladorEvento(ref Q3SuNb7CTN, value); }
            remove { RemoverManipuladorEvento(ref Q3SuNb7CTN, value); }
        }

        public event EventHandler<EcfDepoisAbrirRelatorioGerencialEventArgs> DepoisAbrirRelatorioGerencialEvent
        {
            add { AdicionarManipuladorEvento(ref umouYOjCrq, value); }
            remove { RemoverManipuladorEvento(ref umouYOjCrq, value); }
        }

        public event EventHandler AntesImprimirRelatorioGerencialEvent
        {
            add { AdicionarManipuladorEvento(ref epeusBNKmj, value); }
            remove { RemoverManipuladorEvento(ref epeusBNKmj, value); }
        }

        public event EventHandler DepoisImprimirRelatorioGerencialEvent
        {
            add { AdicionarManipuladorEvento(ref fr7uLUdSwR, value); }
            remove { RemoverManipuladorEvento(ref fr7uLUdSwR, value); }
        }

        public event EventHandler AntesFecharRelatorioGerencialEvent
        {
            add { AdicionarManipuladorEvento(ref at2u1YxGVf, value); }
            remove { RemoverManipuladorEvento(ref at2u1YxGVf, value); }
        }

        /// <summary>
        /// This event hands subscribers a DataHoraEventArgs rather than empty arguments.
        /// </summary>
        public event EventHandler<DataHoraEventArgs> DepoisFecharRelatorioGerencialEvent
        {
            add { AdicionarManipuladorEvento(ref vECu5ReX74, value); }
            remove { RemoverManipuladorEvento(ref vECu5ReX74, value); }
        }

        public event EventHandler AntesEmitirSangriaEvent
        {
            add { AdicionarManipuladorEvento(ref FQ1uZ5eUPR, value); }
            remove { RemoverManipuladorEvento(ref FQ1uZ5eUPR, value); }
        }

        /// <summary>
        /// Adds a handler atomically. It snapshots the field, builds a new list with
        /// Delegate.Combine, and stores that list only if the field still holds the snapshot.
        /// Combining with a null field yields just the handler, and a null handler leaves the list
        /// as it was.
        /// </summary>
        private static void AdicionarManipuladorEvento<TManipulador>(ref TManipulador campo, TManipulador manipulador) where TManipulador : class
        {
            TManipulador atual = campo;
            TManipulador anterior;
            do
            {
                anterior = atual;
                // The casts pass through object because TManipulador is only constrained to class,
                // so the compiler cannot convert it to Delegate directly. A non-delegate type
                // argument would fail here at runtime.
                TManipulador novo = (TManipulador)(object)Delegate.Combine((Delegate)(object)anterior, (Delegate)(object)manipulador);
                // CompareExchange returns the value the field held before the call. When that
                // equals anterior, the write took effect and the loop ends; otherwise it retries
                // with that newer value.
                atual = Interlocked.CompareExchange(ref campo, novo, anterior);
            } while (atual != anterior);
        }

        /// <summary>
        /// Mirrors the add helper but uses Delegate.Remove. Removing a handler that is not in the
        /// list leaves the list unchanged, and removing the only handler sets the field to null.
        /// </summary>
        private static void RemoverManipuladorEvento<TManipulador>(ref TManipulador campo, TManipulador manipulador) where TManipulador : class
        {
            TManipulador atual = campo;
            TManipulador anterior;
            do
            {
                anterior = atual;
                // Delegate.Remove drops the last occurrence of the handler, so removing A from
                // A+B+A leaves A+B.
                TManipulador novo = (TManipulador)(object)Delegate.Remove((Delegate)(object)anterior, (Delegate)(object)manipulador);
                atual = Interlocked.CompareExchange(ref campo, novo, anterior);
            } while (atual != anterior);
        }
    }
}
