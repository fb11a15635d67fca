/*
 * Keeps the task bar's items in step with the views in the work region. Items are rebuilt from the
 * region's views, the item of the active view is marked, and each item's open-view command gets an
 * Alt shortcut from its position. A navigation in the region triggers either a rebuild or only a
 * re-highlight. The interaction service can ask for a module to be opened by its view model type.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Menus.BarraTarefa;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.Menus.ViewModels
{
    public class BarraTarefaViewModel:NavigationBase
    {
        #region Fields
        private readonly IRegionManager _regionManager;
        private readonly IInteracaoBarraTarrefaService _interacaoBarraTarrefaService;
        #endregion Fields

        #region Properties
        public ObservableCollection<IItemBarraTarefa> Itens { get; protected set; } = new ObservableCollection<IItemBarraTarefa>();

        #endregion Properties
        #region Constructors
        public BarraTarefaViewModel(IRegionManager regionManager, IInteracaoBarraTarrefaService interacaoBarraTarrefaService):base("")
        {
            _regionManager = regionManager;
            _interacaoBarraTarrefaService = interacaoBarraTarrefaService;
            // These items are added before the CollectionChanged handler is attached below, so
            // they get no shortcut until the next rebuild.
            AtualizarItens();

            DestacarViewSelecionada();

            _regionManager.Regions[Regioes.TrabalhoRegion].NavigationService.Navigated += NavigationServiceOnNavigated;
            Itens.CollectionChanged += ItensOnCollectionChanged;
            _interacaoBarraTarrefaService.ChamandoModulo += InteracaoBarraTarrefaServiceOnChamandoModulo;
        }

        /// <summary>
        /// Runs the AbrirViewCommand of the item whose view model has exactly the requested type;
        /// if no item matches, nothing happens.
        /// </summary>
        private void InteracaoBarraTarrefaServiceOnChamandoModulo(object sender, Type type)
        {
            ((ModuloBase)Itens.FirstOrDefault(x=>x.ViewModel.GetType()== type)?.ViewModel)?.AbrirViewCommand?.Execute(null);
        }

        private void ItensOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Itens.Count already includes the new item, so its zero-based position is
                    // Count - 1. For example, the third item gets key value 34 + 2 = 36 and the
                    // label "2". From the eleventh item on, the shortcut is Key.None.
                    foreach (var item in notifyCollectionChangedEventArgs.NewItems)
                    {
                        ((ModuloBase)((IItemBarraTarefa)item).ViewModel).AbrirViewCommand.KeyGesture = Itens.Count < 11
                            ? new MelriRa.Infrastructure.Crosscutting.KeyGesture.KeyGestureAlt(
                                new MelriRa.Infrastructure.Crosscutting.KeyGesture.KeyCustom((System.Windows.Input.Key)(34 + Itens.Count - 1), (Itens.Count - 1).ToString()))
                            : new MelriRa.Infrastructure.Crosscutting.KeyGesture.KeyGestureAlt(
                                new MelriRa.Infrastructure.Crosscutting.KeyGesture.KeyCustom(System.Windows.Input.Key.None, "None"));
                    }
                  

                    break;
            }
        }

        #endregion Constructors
        #region Methods
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            var nomeView = regionNavigationEventArgs.NavigationContext.Uri.OriginalString;

            // The rebuild is skipped only for a known view when the region holds as many views as
            // there are items; opening or closing a view makes these counts differ.
            if (Itens.Any(x => x.NomeView == nomeView) && regionNavigationEventArgs.NavigationContext.NavigationService.Region.Views.Count() == Itens.Count)
            {
                DestacarViewSelecionada();
            }
            else
            {
                AtualizarItens();
                DestacarViewSelecionada();
            }

        }

        private void AtualizarItens()
        {
            var views = _regionManager.Regions[Regioes.TrabalhoRegion].Views;
            // Old items lose their shortcut before being dropped, so view models that stay alive
            // keep no stale Alt key. Views giving a null NomeView are left out, and the new list
            // goes to the interaction service.
            foreach (var item in Itens)
            {
                ((ModuloBase)item.ViewModel).AbrirViewCommand.KeyGesture = null;
            }
            Itens.Clear();

            foreach (var view in views)
            {
                var itemBarraTarefa= new ItemBarraTarefa(view as FrameworkElement);
                if (itemBarraTarefa.NomeView != null)
                {
                    Itens.Add(itemBarraTarefa);
                }
            }
            _interacaoBarraTarrefaService.SetarItensAbertos(Itens);
        }

        private void DestacarViewSelecionada()
        {
            foreach (var item in Itens)
            {
                item.Desmarcar();
            }

            // Marks the item whose view model type equals the DataContext type of the first active
            // view, then unmarks the first item, so that item always ends unmarked.
            Itens.FirstOrDefault(x =>
                x.ViewModel.GetType() == (_regionManager.Regions[Regioes.TrabalhoRegion].ActiveViews.FirstOrDefault() as FrameworkElement)?.DataContext.GetType())?.Marcar();
            Itens.FirstOrDefault()?.Desmarcar();

        }
        

        /// <summary>
        /// Removes the same three handlers the constructor attached before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            _regionManager.Regions[Regioes.TrabalhoRegion].NavigationService.Navigated -= NavigationServiceOnNavigated;
            Itens.CollectionChanged -= ItensOnCollectionChanged;
            _interacaoBarraTarrefaService.ChamandoModulo -= InteracaoBarraTarrefaServiceOnChamandoModulo;
            base.Dispose();
        }

        #endregion Methods
    }
}
