/*
 * Base for Prism-navigated view models that carries a color between views in the navigation
 * parameters under the key "Cor". OnNavigatedTo stores the region's navigation service and the
 * incoming color, then raises ParametroInformado. OnNavigatedFrom adds the color to the outgoing
 * parameters if it is absent, raises ParametroRetornado and disposes the instance unless KeepAlive
 * is true. Navegar merges the same color into the caller's parameters before asking the region to
 * navigate.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Formularios;
using Prism.Regions;

namespace LordeTia.Infraestrutura.ViewModels
{
    public class NavigationBase : Base, INavigationAware, IRegionMemberLifetime
    {
        #region Eventos

        protected event EventHandler<NavigationParameters> ParametroInformado;

        protected event EventHandler<NavigationContext> ParametroRetornado;

        #endregion

        #region Métodos

        /// <summary>
        /// A new collection is built on each read, so it always holds the current Cor.
        /// </summary>
        public NavigationParameters Parameters => new NavigationParameters
        {
            {"Cor", Cor}
        };

        public IRegionNavigationService NavigationService { get; private set; }

        public DelegateCommand FecharViewCommand { get; set; }

        public virtual void Navegar(string view, Action<NavigationResult> navigationResultAction = null, NavigationParameters navigationParameters = null)
        {
            // OnNavigatedTo must already have run, since NavigationService is set only there.
            var parametros = navigationParameters ?? new NavigationParameters();

            foreach (var parameter in Parameters)
            {
                parametros.Add(parameter.Key, parameter.Value);
            }

            NavigationService.Region.RequestNavigate(view, navigationResultAction, parametros);
        }

        #endregion

        #region Navegacao

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            NavigationService = navigationContext.NavigationService;
            Cor = navigationContext.Parameters["Cor"] as ICor;
            OnParametroInformado(navigationContext.Parameters);
        }

        /// <summary>
        /// Always true, so Prism reuses an existing instance of this view in the region instead of
        /// creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            foreach (var parameter in Parameters.Where(parameter => navigationContext.Parameters[parameter.Key] == null))
                navigationContext.Parameters.Add(parameter.Key, parameter.Value);

            OnParametroRetornado(navigationContext);

            if (!KeepAlive)
                Dispose();
        }

        #endregion

        protected void OnParametroInformado(NavigationParameters e) => ParametroInformado?.Invoke(this, e);

        protected void OnParametroRetornado(NavigationContext e) => ParametroRetornado?.Invoke(this, e);

        public virtual void Dispose()
        {
            NavigationService = null;
            FecharViewCommand = null;
            Cor = null;
        }

        /// <summary>
        /// The default of true keeps the view in the region after navigating away; a derived class
        /// that sets it to false is disposed in OnNavigatedFrom.
        /// </summary>
        public bool KeepAlive { get; protected set; } = true;
    }
}
