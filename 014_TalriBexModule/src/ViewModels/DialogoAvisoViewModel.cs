/*
 * View model for a warning dialog shown in the "AreaDialogo" region. Navigation passes in the
 * message to display. The dialog offers a single confirm button, which closes every active view in
 * that region and then asks the rest of the application to restore focus.
 */
using DevExpress.Mvvm;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Util;
using TalriBex.Module.Views;
using Prism.Events;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows.Input;

namespace TalriBex.Module.ViewModels
{
    public class DialogoAvisoViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        public DialogoAvisoViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            // Commands must be created before the buttons, because the Botao captures
            // ConfirmarCommand when it is constructed and would otherwise hold null.
            AssinarComandos();
            InicializarBotoes();
        }

        public IEnumerable<Botao> Botoes { get; set; }

        public string Mensagem
        {
            get
            {
                return GetProperty(() => Mensagem);
            }
            set
            {
                SetProperty(() => Mensagem, value);
            }
        }
        public ICommand ConfirmarCommand { get; set; }

        private void InicializarBotoes()
        {
            Botoes = new List<Botao>()
            {
                new Botao(TipoBotaoDialogo.AtalhoConfirmar, TipoBotaoDialogo.Confirmar, TipoBotaoDialogo.ToolTipConfirmar, ConfirmarCommand, ModifierKeys.None)
            };
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The caller must supply a "Mensagem" parameter, since ToString is called on it
            // directly.
            Mensagem = navigationContext.Parameters["Mensagem"].ToString();
        }

        /// <summary>
        /// Always true, so Prism reuses this instance for every navigation, and each new message
        /// replaces the previous one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        { }

        private void AssinarComandos()
        {
            ConfirmarCommand = new DelegateCommand(Confirmar);
        }

        /// <summary>
        /// Deactivates all active views in the dialog region rather than only this one.
        /// AtualizarFocoComponenteEvent is published only after the dialog has been removed.
        /// </summary>
        private void Confirmar()
        {
            foreach (var item in _regionManager.Regions["AreaDialogo"].ActiveViews)
            {
                _regionManager.Regions["AreaDialogo"].Deactivate(item);
            }
            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
        }
    }
}
