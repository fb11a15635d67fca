/*
 * Quick-access entry whose NavegarCommand raises AbrirViewEvent with the item itself, so
 * subscribers can act on NomeModulo, NomeView and Parameters. Items are assembled with Criar and
 * then Com* calls, each of which returns a freshly built copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using Prism.Regions;

namespace Otus.Infraestrutura.Models
{
    public class ItemAcessoRapido
    {
        public event EventHandler<ItemAcessoRapido> AbrirViewEvent;

        /// <summary>
        /// Holds the raw search terms between builder calls, and Build passes them to the full
        /// constructor, which folds them into OpcoesBusca.
        /// </summary>
        private IEnumerable<string> _opcoesBusca = new List<string>();

        public ItemAcessoRapido()
        {
        }

        public ItemAcessoRapido(string descricao, IEnumerable<string> opcoesBusca, string nomeView,
            string nomeModulo, NavigationParameters parameters)
        {
            Descricao = descricao;
            NomeModulo = nomeModulo;
            NomeView = nomeView;
            Parameters = parameters;
            NavegarCommand = new DelegateCommand(Abrir);
            
            // OpcoesBusca is the description followed by each term after a space: "Vendas" with
            // terms "pdv" and "caixa" gives "Vendas pdv caixa". With null terms it is only the
            // description.
            OpcoesBusca = Descricao;
            _opcoesBusca = opcoesBusca;
            if (opcoesBusca == null) return;
            foreach (var busca in opcoesBusca) OpcoesBusca += " " + busca;
        }

        private void Abrir()
        {
            OnAbrirViewEvent(this);
        }

        #region Propriedades

        public string Descricao { get; protected set; }
        public string OpcoesBusca { get; protected set; }
        public ICommand NavegarCommand { get; protected set; }

        public string NomeModulo { get; set; }

        public string NomeView { get; set; }
        public NavigationParameters Parameters { get; set; }

        #endregion


        #region Builder

        /// <summary>
        /// An instance made this way has a null NavegarCommand and a null OpcoesBusca until Build
        /// runs it through the full constructor.
        /// </summary>
        public static ItemAcessoRapido Criar()
        {
            return new ItemAcessoRapido();
        }

        /// <summary>
        /// Each Com* method sets the value here and returns a new item built from it, so callers
        /// must keep the returned item. Handlers subscribed to AbrirViewEvent on the old instance
        /// do not carry over.
        /// </summary>
        public ItemAcessoRapido ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public ItemAcessoRapido ComViewPrincipal(string view)
        {
            NomeView = view;
            return Build();
        }

        public ItemAcessoRapido ComNomeModulo(string nomeModulo)
        {
            NomeModulo = nomeModulo;
            return Build();
        }

        public ItemAcessoRapido ComOpcoesBusca(IEnumerable<string> opcoesBusca)
        {
            _opcoesBusca = opcoesBusca;
            return Build();
        }

        public ItemAcessoRapido ComParametros(NavigationParameters parameters)
        {
            Parameters = parameters;
            return Build();
        }

        public ItemAcessoRapido Build()
        {
            return new ItemAcessoRapido(Descricao, _opcoesBusca, NomeView, NomeModulo, Parameters);
        }

        #endregion


        #region Eventos

        protected virtual void OnAbrirViewEvent(ItemAcessoRapido e)
        {
            if (AbrirViewEvent != null) AbrirViewEvent(this, e);
        }

        #endregion
    }
}
