/*
 * Sizes and centres the application's main window, remembers which non-button element last had
 * keyboard focus, and passes close requests on as an event. The constructor sets up event
 * subscriptions and commands, then applies the normal window size. MaximizarEvent resizes the
 * window through Maximizar. AtualizarFocoComponenteCommand records the focused element, and
 * AtualizarFocoComponenteEvent gives focus back to it.
 */
using DevExpress.Mvvm;
using TalriBex.Module.Events.GlobalEvents;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Input;

namespace TalriBex.Shell.ViewModels
{
    public class ShellViewModel : BindableBase
    {
        private IInputElement _elementoComFoco;
        private readonly IEventAggregator _eventAggregator;

        public ShellViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            AssinarEventos();
            AssinarComandos();

            Maximizar(WindowState.Normal);
        }

        private void AssinarComandos()
        {
            CloseCommand = new DelegateCommand(Close);
            AtualizarFocoComponenteCommand = new DelegateCommand(AtualizarFocoComponente);
        }

        private void AssinarEventos()
        {
            // Gives focus back to the element last recorded by AtualizarFocoComponente, and does
            // nothing if none has been recorded yet.
            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Subscribe(() => _elementoComFoco?.Focus());
            _eventAggregator.GetEvent<MaximizarEvent>().Subscribe(Maximizar);
        }

        private void AtualizarFocoComponente()
        {
            var elementoComFoco = Keyboard.FocusedElement;

            // Buttons are never recorded, so clicking a button keeps the previously stored element
            // as the one to refocus.
            if (elementoComFoco is System.Windows.Controls.Button)
                return;

            _elementoComFoco = elementoComFoco;
        }

        private void Maximizar(WindowState windowState)
        {
            var window = Application.Current.MainWindow;

            // If no main window is set yet, such as during construction, nothing is resized.
            if (window == null)
                return;

            // Normal picks the minimum size, and any other state picks the maximum size.
            window.Height = windowState == WindowState.Normal ? AlturaMinima : AlturaMaxima;
            window.Width = windowState == WindowState.Normal ? LarguraMinima : LarguraMaxima;

            var screenWidth = SystemParameters.PrimaryScreenWidth;
            var screenHeight = SystemParameters.PrimaryScreenHeight;

            // Centres the window on the primary screen: a 1920x1080 screen with the 910x620 size
            // gives Left 505 and Top 230.
            window.Left = screenWidth / 2 - window.Width / 2;
            window.Top = screenHeight / 2 - window.Height / 2;
        }

        /// <summary>
        /// Does not touch the window itself and only publishes PararConversaoEvent to its
        /// subscribers.
        /// </summary>
        private void Close() => _eventAggregator.GetEvent<PararConversaoEvent>().Publish();

        #region Properties

        #region Commands

        public ICommand CloseCommand { get; set; }
        public ICommand AtualizarFocoComponenteCommand { get; set; }
        public ICommand AtualizarPosicaoJanelaCommand { get; set; }

        #endregion

        private static double AlturaMinima => 620;

        private static double AlturaMaxima => 760;

        private static double LarguraMinima => 910;

        private static double LarguraMaxima => 1152;
        #endregion
    }
}
