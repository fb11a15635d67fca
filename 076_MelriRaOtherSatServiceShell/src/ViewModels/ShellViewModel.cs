/*
 * Backs the shell window: it offers close and minimize commands and also handles menu events whose
 * action text is "minimizar", "fechar" or "restaurar". The constructor creates the commands and
 * then watches the region collection. When a region named "RegiaoTrabalhoSat" is added, it stops
 * watching and attaches to that region's navigation events. A failed navigation there goes through
 * the same ask-then-shutdown path as the close command.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;

namespace MelriRa.Other.SatService.Shell.ViewModels
{
    public class ShellViewModel
    {
        private readonly IRegionManager _regionManager;

        public ShellViewModel(IRegionManager regionManager, IEventPublisher eventPublisher)
        {
            _regionManager = regionManager;
            RegistrarComandos();
            AssinarEventos();
            // Menu events from other parts of the program reach the same minimize, close and
            // restore logic as the bound commands.
            eventPublisher.GetEvent<MenuEvent>().Subscribe(ControleDeMenu);
        }


        public ICommand FecharSistemaCommand { get; set; }

        public ICommand MinimizarSistemaCommand { get; set; }

        private void RegistrarComandos()
        {
            FecharSistemaCommand = new DelegateCommand(FecharSistema);
            MinimizarSistemaCommand = new DelegateCommand(MinimizarSistema);
        }

        private void FecharSistema()
        {
            Application lApp = System.Windows.Application.Current;

            // The application shuts down only when the answer is Yes; any other answer leaves
            // everything running.
            if (DialogoFactory.MostrarDialogoSimNao("Fechando o serviço do Sat todos os sistemas conectados perderão a conexão com o equipamento de transmissão. Continuar?") == MessageBoxResult.Yes)
            {
                lApp.Shutdown();
            }
        }

        private void MinimizarSistema()
        {
            // The window is hidden and then minimized; the "restaurar" case undoes both steps by
            // showing it and setting Normal.
            System.Windows.Application.Current.MainWindow.Hide();
            System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void AssinarEventos()
        {
            ((INotifyCollectionChanged)_regionManager.Regions).CollectionChanged += RegionsCollectionChanged;
        }

        private void ControleDeMenu(MenuEvent @event)
        {
            // Action strings must match exactly, including case; any other action is ignored.
            switch (@event.Acao)
            {
                case ("minimizar"):
                    MinimizarSistema();
                    break;
                case ("fechar"):
                    FecharSistema();
                    break;
                case ("restaurar"):
                    System.Windows.Application.Current.MainWindow.Show();
                    System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
                    break;
            }
        }

        private void RegionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions can bring in the work region, so every other action returns before
            // NewItems is read.
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            // Items that are not Region objects become null here, and the null check in Any skips
            // them.
            var lRegioes = e.NewItems.Cast<object>().Select(item => item as Region);
            var lRegiao = lRegioes.Any(region => region != null && region.Name == "RegiaoTrabalhoSat");

            if (!lRegiao)
            {
                return;
            }

            ((INotifyCollectionChanged)_regionManager.Regions).CollectionChanged -= RegionsCollectionChanged;
            // The collection handler was removed just before this, so later region additions
            // cannot attach these navigation handlers a second time.
            _regionManager.Regions["RegiaoTrabalhoSat"].NavigationService.Navigated +=
                NavigationServiceNavigated;
            _regionManager.Regions["RegiaoTrabalhoSat"].NavigationService.NavigationFailed
                +=
                NavigationServiceFailed;
        }

        private void NavigationServiceNavigated(object sender, RegionNavigationEventArgs e)
        {
            _regionManager.Regions["RegiaoTrabalhoSat"].ActiveViews.FirstOrDefault();
        }

        private void NavigationServiceFailed(object sender, RegionNavigationFailedEventArgs e)
        {
            // A failed navigation asks the user whether to close; answering No keeps the
            // application open.
            FecharSistema();
        }

        
    }
}
