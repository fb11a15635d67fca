/*
 * Extends ObservableCollection so that a batch of adds or removes raises one Reset
 * CollectionChanged event instead of one per item. AddItems and RemoveItems take a lock, set the
 * shared suspend flag and change the items through the base members. They then call NotifyChanges,
 * which clears the flag and raises Reset. While the flag is set, OnCollectionChanged drops events;
 * otherwise it calls each handler directly, or through the Dispatcher of the handler's target when
 * that target belongs to another thread. Callers who use SuspendCollectionChangeNotification by
 * hand must end with NotifyChanges, or listeners miss the changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class FastObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suspendCollectionChangeNotification;
        private readonly object _locker = new object();

        public FastObservableCollection()
        {
            _suspendCollectionChangeNotification = false;
        }

        /// <summary>
        /// Overriding the event means subscriptions land on this class's own event, which only the
        /// OnCollectionChanged override below raises.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        public void AddItems(IList<T> items)
        {
            lock (_locker)
            {
                // Only CollectionChanged is held back; the base class still raises Count and
                // indexer PropertyChanged for each item.
                SuspendCollectionChangeNotification();
                foreach (var item in items)
                {
                    // Inserting at Count appends, so the items keep their input order at the end
                    // of the collection.
                    InsertItem(Count, item);
                }
                NotifyChanges();
            }
        }

        public void NotifyChanges()
        {
            ResumeCollectionChangeNotification();
            var e = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(e);
        }

        public void RemoveItems(IList<T> items)
        {
            lock (_locker)
            {
                SuspendCollectionChangeNotification();
                foreach (var item in items)
                {
                    // Removes the first equal item; items not found are skipped without error.
                    base.Remove(item);
                }
                NotifyChanges();
            }
        }

        public void ResumeCollectionChangeNotification()
        {
            _suspendCollectionChangeNotification = false;
        }

        public void SuspendCollectionChangeNotification()
        {
            _suspendCollectionChangeNotification = true;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            using (BlockReentrancy())
            {
                if (_suspendCollectionChangeNotification)
                {
                    return;
                }

                var eventHandler = CollectionChanged;
                if (eventHandler == null)
                {
                    return;
                }
                // Each handler is taken separately, so one bound to a UI object can be marshaled
                // to that object's thread while the others run inline.
                foreach (NotifyCollectionChangedEventHandler actionHandler in eventHandler.GetInvocationList())
                {
                    var dispatcherObject = actionHandler.Target as DispatcherObject;
                    if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                    {
                        // Asynchronous: this returns without waiting, and the handler runs later
                        // at DataBind priority, seeing the collection as it is at that time.
                        dispatcherObject.Dispatcher.BeginInvoke(
                            DispatcherPriority.DataBind,
                            actionHandler, this, e);
                    }
                    else
                    {
                        actionHandler(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// IndexOf uses default equality, so only the first equal item is removed and a missing
        /// item is ignored; RemoveAt raises a normal Remove event unless notifications are
        /// suspended, and this method takes no lock.
        /// </summary>
        public void RemoveIfExists(T item)
        { 
            var index = Items.IndexOf(item);
            if (index < 0)
            {
                return;
            }
            RemoveAt(index);
        }
    }
}
