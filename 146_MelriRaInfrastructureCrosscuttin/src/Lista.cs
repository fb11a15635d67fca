/*
 * Wraps an observable collection as a list with one selected item for binding. Items go in and out
 * through Adicionar, Inserir, Remover and Limpar. Each collection notification reaches
 * ItensOnCollectionChanged, which raises per-item events and AlterouEvent, moves the selection
 * (last item after an add, first after a remove) and notifies Itens and Numero. Setting
 * ItemSelecionado raises PossuiItemSelecionado and AlterouItemSelecionadoEvent, and the When
 * properties expose these events as Rx observables. The suspend flag makes that handler do
 * nothing, so bulk methods set it and must clear it again on every path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public partial class Lista<T> : ViewModelValidationBase
    {
        private FastObservableCollection<T> _itens;
        private bool _suspendCollectionChangeNotification;

        public event EventHandler<T> AdicionouEvent;
        public event EventHandler<T> RemoveuEvent;
        public event EventHandler<IEnumerable<T>> AlterouEvent;
        public event EventHandler<T> AlterouItemSelecionadoEvent;

        #region Construtores

        /// <summary>
        /// Adicionar leaves the last item selected, so the selection is moved back to the first.
        /// For example, with items a, b, c, c is selected and then a.
        /// </summary>
        public Lista(IEnumerable<T> itens) : this()
        {
            Adicionar(itens);
            PosicionarNoPrimeiro();
        }

        private void ItensOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            
            // While suspended there are no item events, no selection move and no Itens/Numero
            // notification.
            if (_suspendCollectionChangeNotification) return;
            // Only Add and Remove are handled. Other actions such as Move, Replace or Reset reach
            // only the final property notification, with no item events and no selection change.
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (T item in notifyCollectionChangedEventArgs.NewItems) { 
                    OnAdicionouEvent(item);
                    
                }
                // Always selects the last item, even when the new item was inserted elsewhere.
                // After Inserir at position 0, the selection is the tail item, not the inserted
                // one.
                PosicionarNoUltimo();

                OnAlterouEvent(Itens);
                
            }
            else if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (T itemOld in notifyCollectionChangedEventArgs.OldItems) OnRemoveuEvent(itemOld);
                // Falls back to the first item, which is default(T) once the list is empty.
                PosicionarNoPrimeiro();

                OnAlterouEvent(Itens);
            }

            RaisePropertiesChanged(() => Itens, () => Numero);
        }

        #endregion

        #region Logica

        /// <summary>
        /// Each read wraps _itens in a new read-only wrapper over the same live collection, not a
        /// snapshot.
        /// </summary>
        [Any(ErrorMessage = "Não existem itens na lista.")]
        public IReadOnlyCollection<T> Itens => new ReadOnlyObservableCollection<T>(_itens);

        public virtual T ItemSelecionado
        {
            get => GetProperty(() => ItemSelecionado);
            set
            {
                // Any exception from SetProperty or from handlers of AlterouItemSelecionadoEvent
                // is discarded here, so the caller never sees it.
                try
                {
                    SetProperty(() => ItemSelecionado, value, () => 
                    {
                        RaisePropertyChanged(() => PossuiItemSelecionado);
                        OnAlterouItemSelecionadoEvent(ItemSelecionado);
                    });
                }
                catch (Exception ) {}
                
            }
        }

        /// <summary>
        /// Testar condição de existência de item selecionado e não somente da instância da lista
        /// </summary>
        public bool PossuiItemSelecionado => ItemSelecionado != null;

        public int Numero => Itens.Count;

        /// <summary>
        /// Null items are ignored; the position is passed straight to Insert.
        /// </summary>
        public void Inserir(T item, int posicao)
        {
            if (item.IsNull()) return;

            _itens.Insert(posicao, item);
        }

        public void Adicionar(T item)
        {
            // Null items, or a null backing collection, are ignored without raising anything.
            if (_itens.IsNull() || item.IsNull()) return;

            _itens.Add(item);
        }

        public void Adicionar(params T[] itens) { Adicionar(itens.ToListEmptyWhenNull()); }

        public void Adicionar(IEnumerable<T> itens)
        {
            // Materialised once so the source is enumerated a single time and an empty input exits
            // before touching the collection.
            List<T> ListaOrigem = itens.ToListEmptyWhenNull();
            if (!ListaOrigem.Any()) return;
            _itens.AddItems(ListaOrigem);
            // Selects the last item explicitly, regardless of what the collection's notification
            // for AddItems did.
            PosicionarNoUltimo();
        }

        /// <summary>
        /// Adds in bulk while the handler is muted, then raises one AlterouEvent for the whole
        /// batch. No AdicionouEvent fires per item and Itens/Numero are not notified. Selection
        /// changes still raise their own events, because the setter does not check the flag.
        /// </summary>
        public void AdicionarSemEventoCollectionChanged(IEnumerable<T> itens, bool posicionar = true)
        {
            SuspendCollectionChangeNotification();
            List<T> ListaOrigem = itens.ToListEmptyWhenNull();
            if (!ListaOrigem.Any())
            {
                // Clears the flag on the early exit too, so an empty call does not leave later
                // changes muted.
                ResumeCollectionChangeNotification();
                return;
            }
            _itens.AddItems(ListaOrigem);
            if (posicionar) PosicionarNoUltimo();
            ResumeCollectionChangeNotification();
            OnAlterouEvent(Itens);
        }

        public void ResumeCollectionChangeNotification() => _suspendCollectionChangeNotification = false;

        public void SuspendCollectionChangeNotification() => _suspendCollectionChangeNotification = true;

        /// <summary>
        /// Makes no selection call of its own, and does nothing if the backing collection is null.
        /// </summary>
        public void AdicionarSemPosicionar(IEnumerable<T> itens)
        {
            List<T> ListaOrigem = itens.ToListEmptyWhenNull();
            if (!ListaOrigem.Any()) return;
            _itens?.AddItems(ListaOrigem);
        }

        public void Remover(T item)
        {
            if (item.IsNull()) return;

            _itens.Remove(item);
        }

        /// <summary>
        /// On an empty list this sets default(T), clearing the selection.
        /// </summary>
        public void PosicionarNoPrimeiro()
        {
            if(_itens.IsNull()) return;
            ItemSelecionado = Itens.FirstOrDefault();
        }

        public void PosicionarNoAnterior()
        {
            int indice = _itens.IndexOf(ItemSelecionado);
            // IndexOf gives -1 when nothing is selected or the selection is not in the list; then
            // nothing moves.
            if (indice == -1) return;

            // At index 0, RolagemRecursiva wraps to the last item; otherwise the selection stays
            // put. For example, with 3 items and index 0, it wraps to index 2 or stays at 0.
            ItemSelecionado = indice > 0 ? _itens[indice - 1] : RolagemRecursiva ? _itens.LastOrDefault() : _itens[indice];
        }

        public void PosicionarNoProximo()
        {
            int indice = _itens.IndexOf(ItemSelecionado);
            int indiceUltimo = _itens.IndexOf(_itens.LastOrDefault()); //indice máximo
            if (indice == -1) return;

            // At the tail, RolagemRecursiva wraps to the first item; otherwise the selection
            // stays. For example, with items a, b, c and c selected, index 2 equals the last index
            // 2, so the result is a or c.
            ItemSelecionado = indice != indiceUltimo ? _itens[indice + 1] : RolagemRecursiva ? _itens.FirstOrDefault() : _itens[indice];
        }

        public void PosicionarNoUltimo()
        {
            if (_itens.IsNull()) return;
            
            ItemSelecionado = Itens.LastOrDefault();
        }

        public void Posicionar(Expression<Func<T, bool>> predicate)
        {
            // The predicate is compiled on every call. When nothing matches, the selection is set
            // twice, first to default and then to the first item, so change events can fire twice.
            ItemSelecionado = Itens.FirstOrDefault(predicate.Compile());
            if(ItemSelecionado.IsNull()) PosicionarNoPrimeiro();
        }

        #endregion
        
        #region For Disparar Eventos CollectionChanged 
        protected virtual void OnAdicionouEvent(T e) => AdicionouEvent?.Invoke(this, e);

        protected virtual void OnRemoveuEvent(T e) => RemoveuEvent?.Invoke(this, e);

        public virtual void OnAlterouEvent(IEnumerable<T> e) => AlterouEvent?.Invoke(this, e);
        
        protected virtual void OnAlterouItemSelecionadoEvent(T e) => AlterouItemSelecionadoEvent?.Invoke(this, e);
        #endregion

        public void Limpar() => _itens?.Clear();
        /// <summary>
        /// Clears without any handler effects, so ItemSelecionado keeps its old value and no
        /// AlterouEvent fires.
        /// </summary>
        public void LimparSemEventoCollectionChanged() 
        {
            SuspendCollectionChangeNotification();
            _itens?.Clear();
            ResumeCollectionChangeNotification();
        }

        public int Indice(T item) { return _itens.IndexOf(item); }

        public bool Existe(Expression<Func<T, bool>> predicate) { return Itens != null && Itens.Any(predicate.Compile()); }

        /// <summary>
        /// Puts item in place of the first match, at the same index, or at index 0 when nothing
        /// matches, then selects it by Equals. For example, with a, b, c and a match on b, removing
        /// index 1 gives a, c, inserting gives a, x, c, and x is selected. The remove and insert
        /// notifications move the selection first, before Posicionar sets it.
        /// </summary>
        public void Substituir(Expression<Func<T, bool>> predicate, T item)
        {
            T itemDestino = Itens.FirstOrDefault(predicate.Compile());
            int indice = Indice(itemDestino);
            if (indice != -1) _itens.RemoveAt(indice);
            else indice = 0;
            Inserir(indice, item);
            Posicionar(x => x.Equals(item));
        }

        /// <summary>
        /// Unlike Inserir(item, posicao), this overload has no null check.
        /// </summary>
        public void Inserir(int index, T item) { _itens.Insert(index, item); }

        public bool PodeMoverParaCima() { return PossuiItemSelecionado && Indice(ItemSelecionado) > 0; }

        /// <summary>
        /// Precondition: PodeMoverParaCima is true. The selected item keeps its identity and shifts
        /// one place toward the start.
        /// </summary>
        public void MoverParaCima()
        {
            int indice = Indice(ItemSelecionado);
            _itens.Move(indice, indice - 1);
        }

        public bool PodeMoverParaBaixo() { return PossuiItemSelecionado && Indice(ItemSelecionado) < (Numero - 1); }

        /// <summary>
        /// Precondition: PodeMoverParaBaixo is true, so index + 1 stays within Numero - 1.
        /// </summary>
        public void MoverParaBaixo()
        {
            int indice = Indice(ItemSelecionado);
            _itens.Move(indice, indice + 1);
        }

        /// <summary>
        /// Turns on wrap-around in PosicionarNoAnterior and PosicionarNoProximo.
        /// </summary>
        public bool RolagemRecursiva { get; set; }

        public IObservable<T> WhenAlterouItemSelecionado
        {
            get
            {
                // Every subscription attaches its own handler. It drops changes to a null
                // selection and emits the current ItemSelecionado instead of the event argument.
                return Observable.FromEventPattern<EventHandler<T>, T>(h => AlterouItemSelecionadoEvent += h,
                                                                       h => AlterouItemSelecionadoEvent -= h)
                                 .Where(x => PossuiItemSelecionado)
                                 .Select(x => ItemSelecionado);
            }
        }

        /// <summary>
        /// Each read builds a fresh observable. Rx attaches the handler on Subscribe and removes it
        /// when the subscription is disposed.
        /// </summary>
        public IObservable<T> WhenAdicionouItem { get { return Observable.FromEventPattern<EventHandler<T>, T>(h => AdicionouEvent += h, h => AdicionouEvent -= h).Select(x => x.EventArgs); } }

        public IObservable<T> WhenRemoveuItem { get { return Observable.FromEventPattern<EventHandler<T>, T>(h => RemoveuEvent += h, h => RemoveuEvent -= h).Select(x => x.EventArgs); } }
    }
}
