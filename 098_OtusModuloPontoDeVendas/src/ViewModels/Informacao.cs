/*
 * Backs a text entry tied to a list panel and handles its keys. PreviewKeyDown moves the panel
 * list with the Up and Down arrows and records that arrows were used. KeyDown runs ProcessarKey on
 * the synchronization context that is current when the key arrives, where Escape raises
 * LimpouEvent and then clears the text. The text is also read as a number by stripping sign and
 * percent characters, focus is toggled through FocoNoTexto, and property changes are published as
 * a stream of names. Derived classes change behaviour by overriding the virtual key, positioning
 * and clearing methods.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Informacao<TItem> : BindableBase, IInformacao
    {
        private readonly IPainelLista<TItem> _painel;
        public bool UsouSetasTeclado;
        public event EventHandler LimpouEvent;

        public Informacao(IPainelLista<TItem> painel)
        {
            _painel = painel;
            // TaskScheduler.FromCurrentSynchronizationContext is evaluated when the command
            // executes, so ProcessarKey runs on the context that delivered the key and throws if
            // none is current; the second lambda makes the command always executable.
            KeyDownCommand = new AsyncCommand<KeyEventArgs>(async args =>
            {
                await Task
                        .Factory
                        .StartNew(() => ProcessarKey(args),
                            CancellationToken.None,
                            TaskCreationOptions.None,
                            System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }, p => true);
            // Arrow keys are handled on the preview pass and run synchronously, unlike the KeyDown
            // path.
            PreviewKeyDownCommand = new DelegateCommand<KeyEventArgs>(ProcessarPreviewKey); 
            ControlarFocoCommand = new DelegateCommand(ControlarFoco);

        }

        protected virtual void ProcessarKey(KeyEventArgs keyEventArgs)
        {
            switch (keyEventArgs.Key)
            {
                case System.Windows.Input.Key.Escape:
                    // LimpouEvent is raised before Limpar, so handlers still see the old Texto.
                    OnLimpouEvent();
                    Limpar();
                    break;
            }
        }

        protected virtual void ProcessarPreviewKey(KeyEventArgs keyEventArgs)
        {
            switch (keyEventArgs.Key)
            {
                case System.Windows.Input.Key.Up:
                    PosicionarNoAnterior();
                    // Set after the move and never reset in this class, so it stays true once any
                    // arrow key has been used.
                    UsouSetasTeclado = true;
                    break;
                case System.Windows.Input.Key.Down:
                    PosicionarNoProximo();
                    UsouSetasTeclado = true;
                    break;
            }
        }

        protected virtual void PosicionarNoAnterior()
        {
            _painel.Lista.PosicionarNoAnterior();
        }

        protected virtual void PosicionarNoProximo()
        {
            _painel.Lista.PosicionarNoProximo();
        }

        public void ControlarFoco()
        {
            Action controlarFoco = () =>
            {
                FocoNoTexto = !FocoNoTexto;
            };
            // The toggle runs through delegate BeginInvoke, off the calling thread, with
            // DispatcherHelper.DoEvents as its completion callback; each call flips the value, so
            // two calls restore it.
            controlarFoco.BeginInvoke(result => DispatcherHelper.DoEvents(), this);
        }



        public string Texto
        {
            get { return GetProperty(() => Texto); }
            set { SetProperty(() => Texto, value); }
        }

        public bool FocoNoTexto
        {
            get { return GetProperty(() => FocoNoTexto); }
            set { SetProperty(() => FocoNoTexto, value); }
        }

        public virtual string DescricaoEsquerda
        {
            get { return GetProperty(() => DescricaoEsquerda); }
            set { SetProperty(() => DescricaoEsquerda, value); }
        }

        public virtual string DescricaoDireita { get; protected set; }

        public decimal TextoToDecimal
        {
            get
            {
                decimal valor;
                // Signs and percent are removed before parsing, so "-10%" yields 10 and the sign
                // has to be read from Texto; text that fails to parse gives 0, parsing uses the
                // current culture, and a null Texto throws.
                decimal.TryParse(Texto.Replace("-", "").Replace("+", "").Replace("%", ""), out valor);
                return valor;
            }
        }

        /// <summary>
        /// Requires a comma in Texto and a non-empty result from HelperString.ApenasNumeros; it
        /// does not check the full number format.
        /// </summary>
        public bool TextoIsDecimal => HelperString.ApenasNumeros(Texto).Length > 0 && Texto.Contains(",");

        public virtual void Limpar()
        {
            Texto = string.Empty;
        }

        protected virtual void OnLimpouEvent()
        {
            LimpouEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each read makes a new observable that emits the changed property's name, subscribing and
        /// unsubscribing from PropertyChanged with the subscription.
        /// </summary>
        public IObservable<string> WhenPropertyChanged
        {
            get
            {
                return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => PropertyChanged += h, h => PropertyChanged -= h)
                    .Select(x => x.EventArgs.PropertyName);
            }
        }

        public ICommand KeyDownCommand { get; protected set; }
        public ICommand PreviewKeyDownCommand { get; protected set; }
        public ICommand ControlarFocoCommand { get; protected set; }
    }
}
