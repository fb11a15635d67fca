/*
 * Base view model for the shell window. It keeps the title, the loader visibility, the footer
 * buttons and the keyboard shortcuts in step with global Prism events, and it exposes commands for
 * help, minimize, maximize and close. The constructor subscribes to the events first and then
 * creates the commands. Each event handler stores the payload and raises the change notification
 * for its property.
 */
using DevExpress.Mvvm;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Util;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Help = System.Windows.Forms.Help;

namespace TalriBex.Module.ViewModels.Base
{
    public abstract class BaseViewModel : BindableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private WindowState _windowState;
        /// <summary>
        /// Rebuilt on each read from whatever MinimizarCommand and FecharCommand hold at that
        /// moment, giving Ctrl+F2 to minimize and Ctrl+F4 to close.
        /// </summary>
        private IEnumerable<Atalho> AtalhosPadrao
        {
            get
            {
                return
                    new[]
                    {
                        new Atalho(Key.F2, MinimizarCommand, ModifierKeys.Control),
                        new Atalho(Key.F4, FecharCommand, ModifierKeys.Control)
                    };
            }
        }

        /// <summary>
        /// The default shortcuts take the command instances from AssinarComandos, so those commands
        /// exist once construction finishes.
        /// </summary>
        protected BaseViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            AssinarEventos();
            AssinarComandos();
        }

        public string Titulo { get; set; }

        public string TooltipRelease
        {
            get
            {
                // Reads the version of the entry assembly, not of this module, so the tooltip
                // shows the version of the running executable.
                return string.Format("Conversor - Release - {0}", Assembly.GetEntryAssembly().GetName().Version);
            }
        }

        /// <summary>
        /// Defaults to Visible, the zero value of Visibility, until a LoaderEvent arrives.
        /// </summary>
        public Visibility MostrarLoader { get; set; }

        public IEnumerable<Botao> Botoes { get; set; }

        public IEnumerable<Atalho> Atalhos
        {
            get
            {
                return GetProperty(() => Atalhos);
            }
            // Every assignment adds the two default shortcuts to the incoming list, so a published
            // empty list still leaves Ctrl+F2 and Ctrl+F4. A null list makes Concat throw
            // ArgumentNullException.
            private set
            {
                SetProperty(() => Atalhos, value.Concat(AtalhosPadrao));
            }
        }

        public ICommand AjudaCommand { get; set; }

        public ICommand MinimizarCommand { get; set; }

        public ICommand MaximizarCommand { get; set; }

        public ICommand FecharCommand { get; set; }

        private void AssinarEventos()
        {
            _eventAggregator.GetEvent<TituloEvent>().Subscribe(ValidarTitulo);
            _eventAggregator.GetEvent<LoaderEvent>().Subscribe(ValidarLoaderRodape);
            _eventAggregator.GetEvent<BotoesEvent>().Subscribe(ValidarBotoesRodape);
            _eventAggregator.GetEvent<AtalhosEvent>().Subscribe(ValidarAtalhosRodape);

        }

        private void AssinarComandos()
        {
            AjudaCommand = new DelegateCommand(Ajuda);
            MinimizarCommand = new DelegateCommand(Minimizar);
            MaximizarCommand = new DelegateCommand(Maximizar);
            FecharCommand = new DelegateCommand(Fechar);
        }

        #region Funções eventos

        /// <summary>
        /// Titulo, MostrarLoader and Botoes are plain auto-properties, so these handlers raise
        /// PropertyChanged themselves.
        /// </summary>
        private void ValidarTitulo(string titulo)
        {
            Titulo = titulo;
            RaisePropertyChanged(() => Titulo);
        }

        private void ValidarLoaderRodape(Visibility mostrarLoader)
        {
            MostrarLoader = mostrarLoader;
            RaisePropertyChanged(() => MostrarLoader);
        }

        private void ValidarBotoesRodape(IEnumerable<Botao> botoes)
        {
            Botoes = botoes;
            RaisePropertyChanged(() => Botoes);
        }

        private void ValidarAtalhosRodape(IEnumerable<Atalho> atalhos)
        {
            Atalhos = atalhos;
            RaisePropertyChanged(() => Atalhos);
        }
        #endregion

        #region Funções Comandos

        private void Ajuda()
        {
            // A null parent control with a relative file name, so the help file is looked up from
            // the process's current directory.
            Help.ShowHelp(null, "AjudaConversorG6.chm");
        }

        /// <summary>
        /// Virtual, so derived view models can replace the behavior behind MinimizarCommand and the
        /// Ctrl+F2 shortcut.
        /// </summary>
        public virtual void Minimizar()
        {
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        public void Maximizar()
        {
            // Toggles only this instance's own record, which starts at Normal, so the first call
            // publishes Maximized. Resizing the window is left to the subscribers of
            // MaximizarEvent.
            _windowState = _windowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            _eventAggregator.GetEvent<MaximizarEvent>().Publish(_windowState);
        }

        public virtual void Fechar()
        {
            Application.Current.Shutdown();
        }

        #endregion
    }
}
