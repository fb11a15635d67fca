/*
 * Keeps two lists in step: the base Lista of raw items and ListaPesquisa of row wrappers built by
 * CriarItem. Items added to the main list are wrapped into ListaPesquisa, and removing a wrapper
 * from ListaPesquisa removes its item from the main list. A new search stores its text, clears the
 * wrappers, resets to page one and calls the Pesquisar hook. Scrolling to the bottom advances
 * Pagina and repeats that hook with the stored text, fifteen records per page.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.ListasItemNaFicha
{
    public abstract class ListaItensNaFichaBase<TItemPesquisa, TItem> : Lista<TItem> where TItemPesquisa : ItemPesquisa<TItem>
    {
        public short Pagina { get; protected set; } = 1;

        protected abstract TItemPesquisa CriarItem(TItem item);

        private string _informacao = string.Empty;

        protected ListaItensNaFichaBase(IEnumerable<TItem> itens)
        {
            ListaPesquisa = new Lista<TItemPesquisa>();
            PesquisarCommand = new DelegateCommand<string>(PesquisarComando);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChanged, true);
            AdicionouEvent += OnAdicionouEvent;
            ListaPesquisa.RemoveuEvent += OnRemoveuEvent;
            // CriarItem is called here, before any derived constructor body has run, so overrides
            // must not depend on fields set there.
            var listaItensIniciais = itens.ToListEmptyWhenNull();
            Adicionar(listaItensIniciais);
            // Only the first page is wrapped here: with Pagina at 1, AdicionarListaPesquisa skips
            // 0 and takes 15.
            AdicionarListaPesquisa(listaItensIniciais.Select(CriarItem));
        }

        private void OnRemoveuEvent(object sender, TItemPesquisa itemPesquisa)
        {
            RemoverListaPrincipal(itemPesquisa);
        }

        protected virtual void RemoverListaPrincipal(object obj)
        {
            // obj must be a TItemPesquisa; any other value makes the as cast null, and reading
            // Item then throws.
            Remover((obj as TItemPesquisa).Item);
        }

        protected void AdicionarListaPesquisa(IEnumerable<TItemPesquisa> lista)
        {
            // Slices one page of wrappers from the current Pagina; for example, Pagina 3 skips 30
            // and takes the next 15.
            var listaPesquisa = lista
                .Skip(NumeroRegistrosPorPagina * (Pagina - 1))
                .Take(NumeroRegistrosPorPagina);

            ListaPesquisa.Adicionar(listaPesquisa);
        }

        private void OnAdicionouEvent(object sender, TItem item)
        {
            ListaPesquisa.Adicionar(CriarItem(item));
        }

        protected void RemoverItemListaPesquisa(object obj)
        {
            ListaPesquisa.Remover(obj as TItemPesquisa);
        }

        public ICommand PesquisarCommand { get; set; }

        public ICommand ScrollChangedCommand { get; set; }

        public Lista<TItemPesquisa> ListaPesquisa
        {
            get => GetProperty(() => ListaPesquisa);
            set => SetProperty(() => ListaPesquisa, value);
        }

        /// <summary>
        /// Does nothing here; PesquisarComando and ScrollChanged both call it, so an override is
        /// what actually loads results.
        /// </summary>
        public virtual void Pesquisar(string informacao)
        {
            
        }

        public virtual void PesquisarComando(string informacao)
        {
            _informacao = informacao;
            ListaPesquisa.Limpar();
            Pagina = 1;
            Pesquisar(informacao);
        }

        public void ScrollChanged(object obj)
        {
            if (!(obj is ScrollChangedEventArgs e) || e.VerticalChange <= 0)
                return;

            // Continues only when the bottom of the viewport is within one unit of the end of the
            // content.
            if ((Math.Abs(e.VerticalOffset + e.ViewportHeight - e.ExtentHeight) > 1))
                return;

            // Stops when the count cannot fill the pages already shown: with Pagina 2 and
            // TotalRegistros 29, 29 < 30 returns, while 30 loads page 3.
            if (TotalRegistros < NumeroRegistrosPorPagina * Pagina)
                return;

            Pagina++;
            Pesquisar(_informacao);
        }

        public short NumeroRegistrosPorPagina => 15;

        public long TotalRegistros => Numero;

        public override void Dispose()
        {
            ListaPesquisa.RemoveuEvent -= OnRemoveuEvent;
            AdicionouEvent -= OnAdicionouEvent;
            ListaPesquisa?.Dispose();
            base.Dispose();
        }
    }
}
