using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Agenda;
using MelriRa.Domain.Main.Aggregates.PlanoatosAgg.Planoatos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Message;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Search popup model: a command, the filter value it works on and a hover hint, exposed as an
    /// observable of changed property names.
    /// </summary>
    public class InteracaoComando<TResult> : BindableBase
    {
        /// <summary>
        /// The parameterless instance is only a builder seed, so it starts with the default
        /// "Pesquisar" hint.
        /// </summary>
        private InteracaoComando()
        {
            Tooltip = "Pesquisar";
        }

        private InteracaoComando(ICommand comando, TResult dado, string tooltip)
        {
            Comando = comando;
            Dado = dado;
            Tooltip = tooltip;
        }

        /// <summary>
        /// Dica caso o usuário deixe o mouse parado sobre o popup de pesquisa
        /// </summary>
        public string Tooltip { get; protected set; }

        /// <summary>
        /// Comando para iniciar pesquisa de planoato
        /// </summary>
        public ICommand Comando { get; protected set; }

        /// <summary>
        /// Dado utilizado no filtro da pesquisa
        /// </summary>
        public TResult Dado
        {
            get
            {
                return GetProperty(() => Dado);
            }
            set
            {
                SetProperty(() => Dado, value);
            }
        }

        /// <summary>
        /// Toggles rather than sets, so every call raises a change even when focus was already
        /// requested.
        /// </summary>
        public void SetarFocoNoDado()
        {
            FocoNoDado = !FocoNoDado;
        }

        public bool FocoNoDado
        {
            get
            {
                return GetProperty(() => FocoNoDado);
            }
            set
            {
                SetProperty(() => FocoNoDado, value);
            }
        }

        /// <summary>
        /// Cria uma instância
        /// </summary>
        /// <returns></returns>
        public static InteracaoComando<TResult> Criar()
        {
            return new InteracaoComando<TResult>();
        }

        /// <summary>
        /// Informa o comando 
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public InteracaoComando<TResult> ComComando(ICommand comando)
        {
            Comando = comando;
            return this;
        }

        /// <summary>
        /// Informa o dado
        /// </summary>
        /// <param name="dado"></param>
        public InteracaoComando<TResult> ComDado(TResult dado)
        {
            Dado = dado;
            return this;
        }

        /// <summary>
        /// Informa o tooltip
        /// </summary>
        /// <param name="tooltip"></param>
        public InteracaoComando<TResult> ComTooltip(string tooltip)
        {
            Tooltip = tooltip;
            return this;
        }        

        /// <summary>
        /// Cria uma nova instância de InteracaoComando com os dados informados 
        /// </summary>
        public InteracaoComando<TResult> Build()
        {
            return new InteracaoComando<TResult>(Comando, Dado, Tooltip);
        }
        /// <summary>
        /// The factory is called each time, so every clear gets a fresh default value.
        /// </summary>
        public virtual void Limpar(Func<TResult> func)
        {
            Dado = func();
        }

        //http://stackoverflow.com/questions/7196036/how-to-use-system-reactive-to-listen-for-observableobject#answer-7201086
        public IObservable<string> WhenPropertyChanged
        {
            get
            {
                // Each subscription attaches its own PropertyChanged handler and removes it when
                // disposed.
                return Observable
                    .FromEventPattern<System.ComponentModel.PropertyChangedEventHandler, System.ComponentModel.PropertyChangedEventArgs>
                        (h => PropertyChanged += h, h => PropertyChanged -= h)
                    .Select(x => x.EventArgs.PropertyName);
            }
        }
    }
}
