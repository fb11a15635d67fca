namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public partial class Lista<T>
    {
        /// <summary>
        /// An empty list with nothing selected; every change to its items goes through
        /// ItensOnCollectionChanged.
        /// </summary>
        public Lista()
        {
            _itens = new FastObservableCollection<T>();
            _itens.CollectionChanged += ItensOnCollectionChanged;
        }
    }
}
