/*
 * View model for a yes/no dialog shown in the AreaDialogo region. Navigation parameters supply the
 * question text and the two callbacks. Either button deactivates every active view in that region,
 * publishes AtualizarFocoComponenteEvent, then runs the matching callback.
 */
using DevExpress.Mvvm;
using TalriBex.Module.Events.GlobalEvents;
using TalriBex.Module.Util;
using Prism.Events;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows.Input;

namespace TalriBex.Module.ViewModels.Base
{
    public class DialogoPerguntaViewModel : BindableBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private System.Action _callBackConfirmar;
        private System.Action _callBackCancelar;

        public DialogoPerguntaViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            // The commands must exist before InicializarBotoes runs, because each Botao copies the
            // command reference when it is built; reversing these calls would give both buttons
            // null commands.
            AssinarComandos();
            InicializarBotoes();
        }

        #region [Properties]

        public IEnumerable<Botao> Botoes { get; set; }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        #region [Commands]

        public ICommand CancelarCommand { get; set; }
        public ICommand ConfirmarCommand { get; set; }
        #endregion

        #endregion

        private void InicializarBotoes()
        {
            // Each Botao gets the key name text ("Escape" or "Enter") as its shortcut, with no
            // modifier.
            Botoes = new List<Botao>
            {
                new Botao(TipoBotaoDialogo.AtalhoCancelar, TipoBotaoDialogo.Cancelar, TipoBotaoDialogo.ToolTipCancelar,CancelarCommand),
                new Botao(TipoBotaoDialogo.AtalhoConfirmar, TipoBotaoDialogo.Confirmar, TipoBotaoDialogo.ToolTipConfirmar,ConfirmarCommand)
            };
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            Mensagem = navigationContext.Parameters["Mensagem"].ToString();
            // The casts need the callbacks passed as System.Action; another delegate type throws
            // InvalidCastException, while a null value casts to null.
            _callBackConfirmar = (System.Action)navigationContext.Parameters["CallBackConfirmar"];
            _callBackCancelar = (System.Action)navigationContext.Parameters["CallBackCancelar"];
        }

        /// <summary>
        /// Always true, so Prism reuses the existing instance on each navigation and OnNavigatedTo
        /// overwrites the previous message and callbacks.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) =>
            true;

        public void OnNavigatedFrom(NavigationContext navigationContext) { }

        #region [Methods]

        private void AssinarComandos()
        {
            CancelarCommand = new DelegateCommand(Cancelar);
            ConfirmarCommand = new DelegateCommand(Confirmar);
        }

        private void Cancelar()
        {
            // Deactivates rather than removes, so the dialog view stays registered in the region
            // for the next navigation.
            foreach (var view in _regionManager.Regions[Regioes.AreaDialogo].ActiveViews)
            {
                _regionManager.Regions[Regioes.AreaDialogo].Deactivate(view);
            }

            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
            // Null-conditional: a dialog opened without a cancel callback just closes.
            _callBackCancelar?.Invoke();
        }

        private void Confirmar()
        {
            foreach (var view in _regionManager.Regions[Regioes.AreaDialogo].ActiveViews)
            {
                _regionManager.Regions[Regioes.AreaDialogo].Deactivate(view);
            }

            _eventAggregator.GetEvent<AtualizarFocoComponenteEvent>().Publish();
            // Invoked without a null check, so navigation must supply CallBackConfirmar; the
            // dialog has already closed by the time the callback runs.
            _callBackConfirmar();
        }
        #endregion
    }
}
