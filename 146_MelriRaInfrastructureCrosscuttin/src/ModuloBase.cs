/*
 * Module view model that, on its first navigation, reads colour, icon, view names, title and ID
 * from the navigation parameters, builds its three commands and navigates its own region to the
 * list view. AbrirView and VoltarView then act on the work region, and FecharView closes views in
 * the module's region from the top down to the list view. IsNavigationTarget reuses an instance
 * only for the same ID. CloseOnNavigate clears KeepAlive, resets Resolucao and raises FecharEvent.
 */
using System;
using System.Linq;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class ModuloBase : Base, INavigationAware, IRegionMemberLifetime
    {
        /// <summary>
        /// Under Prism's IRegionMemberLifetime, false makes the region drop the view when it is
        /// deactivated.
        /// </summary>
        public bool KeepAlive { get; protected set; } = true;

        private readonly IRegionManager _regionManager;

        public ModuloBase(IRegionManager regionManager, string regiao, string viewLista, IResolucao resolucao) : base("")
        {
            _regionManager = regionManager;
            Regiao = regiao;
            ViewLista = viewLista;
            Resolucao = resolucao;
        }

        public event EventHandler FecharEvent;

        public string Regiao { get; protected set; }
        public string ViewLista { get; protected set; }
        public IResolucao Resolucao { get; protected set; }
        public string NomeView { get; protected set; }

        public CustomDelegateCommand AbrirViewCommand { get; set; }

        public CustomDelegateCommand VoltarViewCommand { get; set; }

        public CustomDelegateCommand FecharViewCommand { get; set; }

        public ICor Cor
        {
            get => GetProperty(() => Cor);
            set => SetProperty(() => Cor, value);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // When the region already shows views, nothing is re-read and the commands are not
            // rebuilt; the commands are created only past this check.
            if(_regionManager.Regions[Regiao].ActiveViews.Any()) return;

            // Each value is read with an "as" cast, so a value of another type becomes null
            // instead of throwing.
            Cor = navigationContext.Parameters["Cor"] as ICor;
            Icone = navigationContext.Parameters["Icone"] as IIcone;
            NomeView = navigationContext.Parameters["NomeView"] as string;
            Titulo = navigationContext.Parameters["Descricao"] as string;

            var viewLista = navigationContext.Parameters["ViewLista"] as string;
            // A blank value keeps the view list passed to the constructor.
            if (!string.IsNullOrWhiteSpace(viewLista)) ViewLista = viewLista;

            SetarId(navigationContext.Parameters["ID"] as string);

            AbrirViewCommand = new CustomDelegateCommand(AbrirView, PodeAbrirView);
            VoltarViewCommand = new CustomDelegateCommand(VoltarView, PodeVoltar);
            FecharViewCommand = new CustomDelegateCommand(FecharView);

            // The Parameters sent to the list view include Resolucao.
            _regionManager.Regions[Regiao].RequestNavigate(ViewLista, Parameters);
        }

        private void AbrirView()
        {
            var regiaoTrabalho = _regionManager.Regions[Regioes.TrabalhoRegion];
            var viewAtual = regiaoTrabalho.ActiveViews.LastOrDefault();
            // Matching is by substring of the type name. For example, an active view of type
            // ClienteView is deactivated when NomeView is "Produto", and kept when it is
            // "Cliente".
            if (viewAtual != null && !viewAtual.GetType().Name.Contains(NomeView)) regiaoTrabalho.Deactivate(viewAtual);

            regiaoTrabalho.RequestNavigate(NomeView, Parameters);
        }

        /// <summary>
        /// The command is enabled only once a key gesture has been assigned to it.
        /// </summary>
        private bool PodeAbrirView() => AbrirViewCommand.KeyGesture != null;

        private void VoltarView()
        {
            var regionTrabalho = _regionManager.Regions[Regioes.TrabalhoRegion];
            if (!regionTrabalho.NavigationService.Journal.CanGoBack) return;
            regionTrabalho.NavigationService.Journal.GoBack();
        }

        /// <summary>
        /// Back navigation stops being allowed after CloseOnNavigate sets KeepAlive to false.
        /// </summary>
        private bool PodeVoltar() => KeepAlive;


        /// <summary>
        /// Each pass takes the top active view, turns off its close confirmation and asks its
        /// NavigationBase to close. The loop relies on that close removing the view from
        /// ActiveViews so the next pass sees the one below it.
        /// </summary>
        private void FecharView()
        {
            var regionTrabalho = _regionManager.Regions[Regiao];
            var isNotFirstView = false;
            while (!isNotFirstView && regionTrabalho.ActiveViews.Any())
            {
                var viewAtual = regionTrabalho.ActiveViews.LastOrDefault();
                // The flag is set before the list view itself is closed, so the list view is
                // closed too and the loop stops after it.
                if(viewAtual != null) isNotFirstView = viewAtual.GetType().Name.Contains(ViewLista);
                var viewModel = (viewAtual as System.Windows.FrameworkElement)?.DataContext as NavigationBase;
                (viewModel as IConfirmOnClose)?.DisableConfirmOnClose();
                viewModel?.FecharView();
            }
        }

        public object ViewAtual() { return _regionManager.Regions[Regiao].ActiveViews.LastOrDefault(); }

        public override NavigationParameters Parameters
        {
            get
            {
                // Adds Resolucao on top of whatever the base supplies.
                var parametros = base.Parameters;
                parametros.Add("Resolucao", Resolucao);
                return parametros;
            }
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            var id = navigationContext.Parameters["ID"] as string;
            // A missing ID on either side returns false, so Prism creates a new instance instead
            // of reusing this one.
            if (Id == null || id == null) return false;

            return Id.Equals(id);
        }

        public void OnNavigatedFrom(NavigationContext navigationContext) { }

        public void OpenOnNavigate() { Resolucao.Update(); }

        /// <summary>
        /// KeepAlive is cleared before the event fires, so handlers already see PodeVoltar as
        /// false.
        /// </summary>
        public void CloseOnNavigate()
        {
            KeepAlive = false;
            Resolucao.Reset();
            OnFecharEvent();
        }

        protected virtual void OnFecharEvent() { FecharEvent?.Invoke(this, EventArgs.Empty); }

        public virtual void Original() { }
    }
}
