/*
 * Turns edits of the Texto property into debounced, cancellable searches, and tells listeners when
 * results arrive or when the search should be cleared. The constructor wires three Rx pipelines
 * over WhenPropertyChanged. A throttled one runs the derived Pesquisar off the calling thread and
 * raises PesquisouEvent. An immediate one raises LimpouBuscaEvent. A third turns HabilitaEnter off
 * on every edit until OnPesquisouEvent turns it back on. Derived classes supply the query text,
 * the length rules and the data source.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Infraestrutura.Tools.Extended;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Threading;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public abstract class InformacaoBusca<TItem, TEntity> : Informacao<TItem> where TItem : class where TEntity : class
    {
        #region Eventos
        public event EventHandler<IEnumerable<TEntity>> PesquisouEvent;
        public event EventHandler LimpouBuscaEvent;
        #endregion
        #region Ctor
        protected InformacaoBusca(IPainelLista<TItem> painel) : base(painel)
        {

            // Subscribes during base construction, so TempoParaIniciarBusca and the other virtual
            // members read here run before any derived constructor body.
            AssinarEventos();
        }
        #endregion
        #region Propriedades
        public virtual int TempoParaIniciarBusca { get { return 600; } }

        #endregion

        #region Métodos

        protected abstract ResultadoPesquisa<TEntity> Pesquisar(string informacao);
        private void AssinarEventos()
        {
            var input = this.WhenPropertyChanged.Where(property => property == "Texto");

            // TextoPesquisa is read when the change is seen, and only the last value in a quiet
            // period of TempoParaIniciarBusca milliseconds passes on; the length check sees the
            // derived query text, not Texto.
            var inputPesquisa = input.Select(evt => TextoPesquisa).Throttle(TimeSpan.FromMilliseconds(TempoParaIniciarBusca))
                 .Where(text => text != null && QuantidadeCaracteresParaBuscar(text));

            var pesquisa = ((Func<string, ResultadoPesquisa<TEntity>>)(this.Pesquisar)).ToAsync();

            // TakeUntil drops a running search's result once a newer throttled query arrives, so
            // only the latest query raises PesquisouEvent; results are marshalled to the
            // dispatcher of the constructing thread. An exception is shown and, by Rx rules, ends
            // this subscription.
            inputPesquisa.SelectMany(informacao => pesquisa(informacao).TakeUntil(inputPesquisa), (informacao, resultado) => resultado).ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(resultado => { OnPesquisouEvent(resultado.Resultados); }, exception => { HelperException.ShowLastException(exception); });

            // Not throttled and tested on Texto itself, so clearing happens at once while a
            // pending search still waits.
            input.Select(evt => Texto).Where(text => text == null || QuantidadeCaracteresParaLimpar(text)).ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(resultado => { OnLimpouBuscaEvent(); });

            this.WhenPropertyChanged.Where(property => property == "Texto").Subscribe(a => HabilitaEnter = false);
        }

        protected virtual Boolean QuantidadeCaracteresParaBuscar(string texto)
        {
            return HelperString.RetornarSomenteLetras(texto)?.Length >= 3;
        }

        protected virtual Boolean QuantidadeCaracteresParaLimpar(string texto)
        {
            return HelperString.RetornarSomenteLetras(texto)?.Length < 3;
        }
        protected virtual string TextoPesquisa
        {
            get { return Texto; }
        }
        #endregion

        #region Eventos dos métodos auxiliares

        public bool HabilitaEnter { get; set; }

        /// <summary>
        /// Defaults to 1; with a '*' it parses what CopiarTexto takes from index 0 up to the last
        /// '*', so "3*arroz" gives 3, while an unparsable part gives 0 because TryParse zeroes its
        /// output on failure.
        /// </summary>
        public decimal Quantidade
        {
            get
            {
                var quantidade = decimal.One;

                if (Texto.Contains("*"))
                {
                    decimal.TryParse(HelperString.CopiarTexto(Texto, 0, Texto.LastIndexOf('*')), out quantidade);
                }

                return quantidade;
            }
        }

        public bool PossuiQuantidadeInformada
        {
            get
            {
                return Texto.Contains("*");
            }
        }
        protected virtual void OnPesquisouEvent(IEnumerable<TEntity> e)
        {
            if (PesquisouEvent != null)
            {
                PesquisouEvent(this, e);
            }

            HabilitaEnter = true;
        }

        protected virtual void OnLimpouBuscaEvent()
        {
            if (LimpouBuscaEvent != null)
            {
                LimpouBuscaEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs Pesquisar synchronously and discards its result; no event is raised and
        /// HabilitaEnter is unchanged.
        /// </summary>
        public void ExcecutarPesquisa(string informacao)
        {
            Pesquisar(informacao);
        }
        #endregion


    }
}
