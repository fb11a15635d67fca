/*
 * Pairs raw items with the row wrappers built by CriarItem, like the paged list but without search
 * or paging. Items added to the main list are wrapped into ListaPesquisa, and removing a wrapper
 * from ListaPesquisa removes its item from the main list.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Infraestrutura.ViewModels.ListasItemNaFicha
{
    public abstract class ListaItensNaFichaSemPesquisaBase<TItemPesquisa, TItem> : Lista<TItem> where TItemPesquisa : ItemPesquisa<TItem>
    {
        protected abstract TItemPesquisa CriarItem(TItem item);

        protected ListaItensNaFichaSemPesquisaBase(IEnumerable<TItem> itens)
        {
            ListaPesquisa = new Lista<TItemPesquisa>();
            AdicionouEvent += OnAdicionouEvent;
            ListaPesquisa.RemoveuEvent += OnRemoveuEvent;
            // Unlike the paged variant, the constructor does not fill ListaPesquisa itself;
            // wrapping these items is left to OnAdicionouEvent, attached above.
            Adicionar(itens);
        }

        private void OnRemoveuEvent(object sender, TItemPesquisa itemPesquisa)
        {
            Remover(itemPesquisa.Item);
        }

        private void OnAdicionouEvent(object sender, TItem item)
        {
            ListaPesquisa.Adicionar(CriarItem(item));
        }

        protected void RemoverItemListaPesquisa(object obj)
        {
            ListaPesquisa.Remover(obj as TItemPesquisa);
        }

        public Lista<TItemPesquisa> ListaPesquisa
        {
            get => GetProperty(() => ListaPesquisa);
            set => SetProperty(() => ListaPesquisa, value);
        }

        public override void Dispose()
        {
            ListaPesquisa?.Dispose();
            base.Dispose();
        }
    }
}
