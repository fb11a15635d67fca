/*
 * Backs the main window: window-control commands and menu events both lead into the same minimize,
 * close and restore actions, and closing asks a yes/no question before shutting the application
 * down. The constructor needs the main window to exist already, since it hooks its Closed event.
 * Once the work region is registered, a failed navigation in it also brings up the close prompt.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Other.PostoService.Infraestrutura.Types;
using Prism.Regions;
using Region = Prism.Regions.Region;

namespace MelriRa.Other.PostoService.Shell.ViewModels
{
    public class ShellViewModel
    {
        public ICommand FecharSistemaCommand { get; set; }
        public ICommand MinimizarSistemaCommand { get; set; }

        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Holds the menu event subscription until the main window closes.
        /// </summary>
        private readonly IDisposable _subscription;

        public ShellViewModel(IRegionManager regionManager, IEventPublisher eventPublisher)
        {
            _regionManager = regionManager;

            RegistrarComandos();

            AssinarEventos();

            // The composite lets MainWindowOnClosed release every subscription with a single
            // Dispose call.
            _subscription = new CompositeDisposable
            {
                eventPublisher.GetEvent<MenuEvent>().Subscribe(ControleDeMenu)
            };            
        }

        private void RegistrarComandos()
        {
            FecharSistemaCommand = new DelegateCommand(FecharSistema);
            MinimizarSistemaCommand = new DelegateCommand(MinimizarSistema);
        }

        private void FecharSistema()
        {
            var app = Application.Current;

            var resultadoFecharSistema = DialogoFactory.MostrarDialogoSimNao("Fechando o serviço do posto todos os sistemas conectados perderão a conexão com o concentrador de abastecimentos. Continuar?");

            // Any answer other than Yes leaves the application running.
            if (resultadoFecharSistema == MessageBoxResult.Yes)
            {
                app.Shutdown();
            }
        }

        /// <summary>
        /// Detaches the region handler and the menu subscription, then kills the current process,
        /// so nothing runs after this handler.
        /// </summary>
        private void MainWindowOnClosed(object sender, EventArgs eventArgs)
        {
            _regionManager.Regions.CollectionChanged -= RegionsCollectionChanged;
            _subscription.Dispose();
            Process.GetCurrentProcess().Kill();
        }

        private void MinimizarSistema()
        {
            // The window is hidden as well as minimized, so only the "restaurar" menu action
            // brings it back into view.
            Application.Current.MainWindow.Hide();
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }
        
        private void AssinarEventos()
        {
            Application.Current.MainWindow.Closed += MainWindowOnClosed;           
            _regionManager.Regions.CollectionChanged += RegionsCollectionChanged;
        }

        /// <summary>
        /// Actions other than these three strings are ignored, and the match is case-sensitive.
        /// </summary>
        private void ControleDeMenu(MenuEvent @event)
        {
            switch (@event.Acao)
            {
                case "minimizar":
                    MinimizarSistema();
                    break;

                case "fechar":
                    FecharSistema();
                    break;
                case "restaurar":
                    Application.Current.MainWindow.Show();
                    Application.Current.MainWindow.WindowState = WindowState.Normal;
                    break;
            }
        }

        /// <summary>
        /// Regions can be added after construction, so this waits for the work region to appear
        /// before attaching to its navigation service.
        /// </summary>
        private void RegionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add) return;

            var hasRegionItemBeenAdded = e.NewItems.Cast<object>().Select(item => item as Region).Any(region => region != null && region.Name == NomeDasRegioes.RegiaoTrabalho);

            if (!hasRegionItemBeenAdded) return;

            // Unsubscribing first means the failure handler is attached only once, whatever
            // regions are added later.
            _regionManager.Regions.CollectionChanged -= RegionsCollectionChanged;
            _regionManager.Regions[NomeDasRegioes.RegiaoTrabalho].NavigationService.NavigationFailed += NavigationServiceFailed;
        }

        private void NavigationServiceFailed(object sender, RegionNavigationFailedEventArgs e)
        {
            // A failed navigation in the work region offers to close the application.
            FecharSistema();
        }
    }
}
