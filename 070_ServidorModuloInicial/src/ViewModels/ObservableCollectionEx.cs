/*
 * Queues collection clears and adds onto the WPF application dispatcher with BeginInvoke, so
 * callers return before any change has happened.
 */
namespace Servidor.Modulo.Inicial.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public static class ObservableCollectionEx
    {
        public static void ClearOnUi<T>(this ICollection<T> collection)
        {
            Action clear = collection.Clear;
            Application.Current.Dispatcher.BeginInvoke(clear);
        }

        public static void AddOnUi<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            Action<T> add = collection.Add;
            foreach (var item in items)
            {
                // The items are enumerated now, on the calling thread, and each one becomes its
                // own queued add.
                Application.Current.Dispatcher.BeginInvoke(add, item);
            }
        }
    }
}
