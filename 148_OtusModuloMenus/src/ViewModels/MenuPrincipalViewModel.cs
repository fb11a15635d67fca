/*
 * View model for MenuPrincipalView in the menu region, showing the entries of one side-menu
 * category received as a navigation parameter. OnNavigatedTo hooks each entry's AbrirViewEvent.
 * Opening an entry either switches to an already open view through the task-bar service or loads
 * its module and navigates the work region. FecharView then tears the menu down and returns focus
 * to the tiles.
 */
using System.Linq;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Menus.Lateral;
using Otus.Modulo.Menus.Models.Menus.Principal;
using Prism.Commands;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.Menus.ViewModels
{
    public class MenuPrincipalViewModel : BindableBase, INavigationAware, IRegionMemberLifetime
    {
        #region Construtor

        private readonly IRegionManager _regionManager;
        private readonly IModuleManager _moduleManager;
        private readonly IInteracaoBarraTarrefaService _interacaoBarraTarrefaService;
        private readonly IEventPublisher _eventPublisher;

        public MenuPrincipalViewModel(IRegionManager regionManager,
            IModuleManager moduleManager,
            IInteracaoBarraTarrefaService interacaoBarraTarrefaService,
            IEventPublisher eventPublisher)
        {
            _regionManager = regionManager;
            _moduleManager = moduleManager;
            _interacaoBarraTarrefaService = interacaoBarraTarrefaService;
            _eventPublisher = eventPublisher;
            FecharViewCommand = new DelegateCommand(FecharView);
        }
        #endregion Construtor

        public void FecharView()
        {
            // Set before the views are deactivated, so Prism removes the view from the region
            // instead of keeping it.
            KeepAlive = false;

            // Assumes Menu and NavigationService were set by OnNavigatedTo with a non-null item.
            foreach (var item in Menu.Itens)
            {
                item.AbrirViewEvent -= ItemOnAbrirViewEvent;
            }

            foreach (var view in NavigationService.Region.Views)
            {
                NavigationService.Region.Deactivate(view);
            }

            // After the journal is cleared, the side-menu view model is found as the DataContext
            // of the first view in MenuLateralRegion and asked to recompute MostrarMenu.
            NavigationService.Journal.Clear();
            ((_regionManager.Regions[Regioes.MenuLateralRegion].Views.FirstOrDefault() as FrameworkElement).DataContext as MenuLateralViewModel).SetarMostrarMenu();
            _eventPublisher.Publish(new FocoNosTilesEvent());
        }

        public DelegateCommand FecharViewCommand { get; set; }
        public IRegionNavigationService NavigationService { get; private set; }

        #region Menu

        private ItemMenuLateral _menu;

        public ItemMenuLateral Menu
        {
            get => _menu;
            set => SetProperty(ref _menu, value);
        }
        #endregion Menu

        #region KeepAlive
        public bool KeepAlive { get; protected set; }
        #endregion KeepAlive

        #region Metodos View

        private void AbrirView(ItemMenuPrincipal item)
        {
            // A null entry skips navigation, but the menu is still closed.
            if (item != null)
            {
                // An open module is found by its view name, and is brought forward rather than
                // loaded again.
                if (_interacaoBarraTarrefaService.ModuloAberto(item.NomeView))
                {
                    _interacaoBarraTarrefaService.Navegar(item.NomeView, nameof(Regioes.TrabalhoRegion));
                }
                else
                {
                    _moduleManager.LoadModule(item.NomeModulo);
                    _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(item.NomeView, item.Parameters);
                }
            }

            FecharView();
        }
        #endregion Metodos View

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            NavigationService = navigationContext.NavigationService;
            // A missing key or a value of another type yields null, and then no entry handlers are
            // attached.
            Menu = navigationContext.Parameters[typeof(ItemMenuLateral).Name] as ItemMenuLateral;

            if (Menu == null) { return; }

            foreach (var item in Menu.Itens)
            {
                item.AbrirViewEvent += ItemOnAbrirViewEvent;
            }
        }

        private void ItemOnAbrirViewEvent(object sender, ItemMenuPrincipal item)
        {
            AbrirView(item);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance on each navigation to the view and
            // OnNavigatedTo runs again with the new category.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext) { }
    }
}
