/*
 * Generic bindable wrapper that holds one item of type T in a change-notifying Item property, for
 * use as a list row.
 */
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.ViewModels.ListasItemNaFicha
{
    public abstract class ItemPesquisa<T> : BindableBase
    {
        protected ItemPesquisa(T item)
        {
            Item = item;
        }

        public T Item
        {
            get => GetProperty(() => Item);
            set => SetProperty(() => Item, value);
        }
    }
}
