/*
 * Navigates from a record form to other views through a navigation wrapper, and runs a callback
 * once the target view reports a parameter back. The pending command parameter and callback are
 * shared state: the protected Navegar stores them, completing the navigation clears the parameter,
 * and the ParametroInformado event then runs the callback once. While the product/service list
 * view is current, the navigation waits until the region has moved to another view.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Deliveries.ViewModels.Base {
    public class NavegacaoNaFicha<TDto, TNavigationBase> : ViewModelDtoBase<TDto> where TDto : class where TNavigationBase : NavigationBase {
        private Action? _callbackNavegar;
        private ISelecaoCommandParameter? _navegarCommandParameter;
        private TNavigationBase Navigation { get; }

        public NavegacaoNaFicha(TDto dto, TNavigationBase navigation) : base(dto) {
            Navigation = navigation;
            Navigation.ParametroInformado += OnParametroInformado;
        }

        /// <summary>
        /// Public entry point for commands. It throws if the parameter is not an
        /// ISelecaoCommandParameter, and it ignores the navigation result.
        /// </summary>
        public void Navegar(object parametro) {
            if (parametro is not ISelecaoCommandParameter commandParameter)  {
                throw new Exception("Parâmetros do comando inválidos");
            }
            
            Navegar(commandParameter.View, result => { },
                commandParameter.Parametros);
        }

        private void Navegar(string view, Action<NavigationResult> navigationResultAction,
            NavigationParameters? navigationParameters) {
            var navParams = navigationParameters ?? new NavigationParameters();
            Navigation.Navegar(view, navigationResultAction, navParams);
        }
        
        protected void Navegar(ISelecaoCommandParameter commandParameter, Action callback) {
            _callbackNavegar = callback;
            _navegarCommandParameter = commandParameter;
            // While ProdutoServicoListaView is current, the request is deferred to the next
            // Navigated event instead of navigating now.
            if (VerificarNavegandoProdutoServicoListaView()) {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
                return;
            }
            NavegarEstoqueView();
        }

        private bool VerificarNavegandoProdutoServicoListaView() {
            return Navigation.NavigationService.Journal.CurrentEntry.Uri.ToString() == "ProdutoServicoListaView";
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView() {
            Navigation.NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Keeps waiting while navigation lands on the list view again, and stays subscribed when
        /// no request is pending; otherwise it unsubscribes before navigating.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs) {
            if (regionNavigationEventArgs.Uri.ToString() == "ProdutoServicoListaView")
                return;
            if (HelperObject.IsNull(_navegarCommandParameter)) {
                return;
            }
            Navigation.NavigationService.Navigated -= NavigationServiceOnNavigated;
            NavegarEstoqueView();
        }

        protected void OnParametroInformado(object sender, NavigationParameters navigationParameters) {
            ProcessarCallbackEstoqueView();
        }

        private void ProcessarCallbackEstoqueView() {
            // A parameter that is still pending means the navigation has not completed, so the
            // callback does not run yet; after it runs, the callback is cleared so that it fires
            // only once.
            if (HelperObject.IsNotNull(_navegarCommandParameter)) {
                return;
            }
            _callbackNavegar?.Invoke();
            _callbackNavegar = null;
        }
        
        private void NavegarEstoqueView() {
            Navegar(_navegarCommandParameter!.View
                , _ => { _navegarCommandParameter = null; }, _navegarCommandParameter.Parametros);
        }

        public override void ProjectedAsViewModel() { }
    }
}
