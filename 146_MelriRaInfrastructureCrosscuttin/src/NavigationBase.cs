/*
 * Base class for Prism navigation targets. It wires the close and navigate commands, keeps the
 * region navigation service from the first OnNavigatedTo, and reads title, icon, ID and resolution
 * from the incoming parameters. Navegar forwards this object's Parameters plus Resolucao to the
 * next view, and OnNavigatedFrom copies any missing parameters back into the context.
 * IsNavigationTarget reuses an instance only when the IDs match. KeepAlive tells Prism whether to
 * keep the view; closing sets it to false, so the next navigation away disposes it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;
using Prism.Regions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public abstract class NavigationBase : Base, INavigationAware, IRegionMemberLifetime
    {
        public event EventHandler<NavigationParameters> ParametroInformado;
        protected event EventHandler<NavigationContext> ParametroRetornado;
        /// <summary>
        /// Read by Prism through IRegionMemberLifetime: while true, the view stays in the region
        /// after it is deactivated.
        /// </summary>
        public bool KeepAlive { get; protected set; } = true;

        protected NavigationBase(string titulo = "") : base(titulo)
        {
            Estado = new StateView<Normal>(this);
            FecharViewCommand = new DelegateCommand(FecharView, PodeFecharView);
            NavegarCommand = new DelegateCommand<object>(Navegar, PodeNavegar);
        }

        protected virtual bool PodeFecharView() => true;

        /// <summary>
        /// Needs NavigationService, which OnNavigatedTo sets. It prefers stepping back in the
        /// journal. Otherwise it closes the last active view in the work region and navigates again
        /// to the last view still registered there, using its ModuloBase name and parameters.
        /// </summary>
        public virtual void FecharView()
        {
            // Cleared first, so that OnNavigatedFrom disposes this instance when navigation leaves
            // it.
            KeepAlive = false;

            if (NavigationService.Journal.CanGoBack)
            {
                NavigationService.Journal.GoBack();
                return;
            }

            var region = NavigationService.Region.RegionManager.Regions[Regioes.TrabalhoRegion];

            var view = region.ActiveViews.LastOrDefault();

            (((view as FrameworkElement)?.DataContext) as ModuloBase)
                ?.CloseOnNavigate();

            region.Deactivate(view);

            view = region.Views.LastOrDefault();
            if (view != null)
            {
                var modulobase = (((view as FrameworkElement)?.DataContext) as ModuloBase);
                modulobase?.OpenOnNavigate();

                // If the data context is not a ModuloBase, both the view name and the parameters
                // passed here are null.
                region.RequestNavigate(modulobase?.NomeView, modulobase?.Parameters);
            }

            Dispose();
        }

        /// <summary>
        /// Throws when the command parameter is not an ISelecaoCommandParameter. The navigation
        /// result is ignored.
        /// </summary>
        protected virtual void Navegar(object parametro)
        {
            var parameter = parametro as ISelecaoCommandParameter;

            if (parameter == null)
                throw new Exception("Parâmetros do comando inválidos");

            Navegar(parameter.View, result => { }, parameter.Parametros);
        }

        private bool PodeNavegar(object parametro)
        {
            // Any other parameter, including null, enables the command, and Navegar then throws
            // for it.
            return (parametro as ISelecaoCommandParameter)?.PodeSelecionar ?? true;
        }

        #region NavegacaoCommand 

        public ICommand NavegarCommand { get; set; }

        #endregion

        public IRegionNavigationService NavigationService { get; private set; }

        #region FecharViewCommand

        public DelegateCommand FecharViewCommand { get; set; }

        #endregion

        #region Estado

        public StateView Estado { get; set; }

        #endregion

        #region Resolucao 

        public IResolucao Resolucao
        {
            get { return GetProperty(() => Resolucao); }
            set { SetProperty(() => Resolucao, value); }
        }
        #endregion

        public virtual void Navegar(string view, Action<NavigationResult> navigationResultAction, NavigationParameters navigationParameters)
        {
            // A supplied parameters object is used directly, so the caller's instance receives the
            // added entries.
            var _navigationParameters = navigationParameters ?? new NavigationParameters();

            SetarId(Id);
            foreach (var parameter in Parameters)
            {
                _navigationParameters.Add(parameter.Key, parameter.Value);
            }
            _navigationParameters.Add(nameof(Resolucao), Resolucao);

            NavigationService.Region.RequestNavigate(view, navigationResultAction, _navigationParameters);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Only the service from the first navigation is kept.
            if (NavigationService == null)
                NavigationService = navigationContext.NavigationService;

            // The title is taken from the parameters only when it is empty. Icon, ID and
            // resolution are always overwritten and become null when missing or of another type.
            if (string.IsNullOrWhiteSpace(Titulo))
            {
                Titulo = navigationContext.Parameters["Titulo"] as string;
            }

            Icone = navigationContext.Parameters["Icone"] as IIcone;

            SetarId(navigationContext.Parameters["ID"] as string);

            Resolucao = navigationContext.Parameters["Resolucao"] as IResolucao;

            Estado.VerificarEstado();
            OnParametroInformado(navigationContext.Parameters);
        }

        /// <summary>
        /// Instances without an ID, or requests without one, never match. The comparison is ordinal
        /// and case-sensitive.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            var id = navigationContext.Parameters["ID"] as string;

            if (Id == null || id == null)
                return false;

            return Id.Equals(id);
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Adds only keys whose value in the context is null, so a key already present with a
            // value is left as it is.
            var parametersAdicionados = Parameters.Where(parameter => navigationContext.Parameters[parameter.Key] == null);

            foreach (var parametro in parametersAdicionados)
            {
                navigationContext.Parameters.Add(parametro.Key, parametro.Value);
            }

            Estado.VerificarEstado();

            OnParametroRetornado(navigationContext);

            // Disposal comes after the state check and the event, so handlers still see live
            // references.
            if (!KeepAlive)
                Dispose();
        }

        protected void OnParametroInformado(NavigationParameters e)
        {
            ParametroInformado?.Invoke(this, e);
        }

        protected void OnParametroRetornado(NavigationContext e)
        {
            ParametroRetornado?.Invoke(this, e);
        }

        #region IDisposable

        /// <summary>
        /// After this, NavigationService and Estado are null, so FecharView and OnNavigatedTo must
        /// not be called again.
        /// </summary>
        public virtual void Dispose()
        {
            NavigationService = null;

            FecharViewCommand = null;

            Estado = null;
            Icone = null;

        }

        #endregion
    }
}
