/*
 * Base for search panels whose information part runs the query. Its search event replaces the list
 * contents with the results and moves the cursor to the first row. Its clear event empties the
 * list. Pesquisou records whether the list currently holds search results.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public abstract class PainelBuscaBase<TClass, TItem, TInformacao> : PainelInformacao<TClass, TItem, TInformacao>
        where TClass : class, new()
        where TItem : class
        where TInformacao : InformacaoBusca<TItem, TItem>, IInformacao
    {
        public abstract string Titulo { get; }

        protected PainelBuscaBase()
        {
        }

        /// <summary>
        /// Only this constructor subscribes to the information and list events; the parameterless
        /// one leaves the panel unwired.
        /// </summary>
        protected PainelBuscaBase(Seletor<IPainel> seletor)
            : base(seletor)
        {
            Informacao.PesquisouEvent += InformacaoOnPesquisouEvent;
            Informacao.LimpouEvent += InformacaoOnLimpouEvent;
            Lista.AlterouItemSelecionadoEvent += ListaOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Clearing before adding keeps results from piling up across searches, and Pesquisou
        /// becomes true even when the result is empty.
        /// </summary>
        protected virtual void InformacaoOnPesquisouEvent(object sender, IEnumerable<TItem> lista)
        {
            Lista.Limpar();
            Lista.Adicionar(lista);
            Lista.PosicionarNoPrimeiro();
            Pesquisou = true;
        }

        private void InformacaoOnLimpouEvent(object sender, EventArgs eventArgs)
        {
            Lista.Limpar();
            Pesquisou = false;
        }

        public override void Load()
        {
            Lista.Limpar();
            base.Limpar();
        }

        public bool Pesquisou
        {
            get { return GetProperty(() => Pesquisou); }
            set { SetProperty(() => Pesquisou, value); }
        }

        protected override void Limpar()
        {
            Lista.Limpar();
            base.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// Detaches the two information handlers so the information object stops calling back into
        /// a disposed panel.
        /// </summary>
        public override void Dispose()
        {
            Informacao.PesquisouEvent -= InformacaoOnPesquisouEvent;
            Informacao.LimpouEvent -= InformacaoOnLimpouEvent;
            base.Dispose();
        }
    }
}
