/*
 * Navigates Prism regions and raises ChamandoModulo to tell listeners which view model type a
 * module is being called with. When the requested view is already in the region, it raises the
 * event with that view's DataContext type instead of navigating again. Itens holds the open
 * taskbar items handed over through SetarItensAbertos, which must be called before ModuloAberto is
 * used.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;

namespace Otus.Infraestrutura.Services
{
    public class InteracaoBarraTarrefaService : IInteracaoBarraTarrefaService
    {
        private readonly IRegionManager _regionManager;

        public InteracaoBarraTarrefaService(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public event EventHandler<Type> ChamandoModulo;

        public void ChamarModulo(Type viewModelPrincipal)
        {
            OnChamandoModulo(viewModelPrincipal);
        }

        protected virtual void OnChamandoModulo(Type e)
        {
            ChamandoModulo?.Invoke(this, e);
        }

        public void Navegar(string view, string region = "TrabalhoRegion", NavigationParameters parametros = null)
        {
            var views = _regionManager.Regions[region].Views;
            // Views are matched by simple class name only, so the view argument must equal the
            // type's Name, not its full name.
            if (views.Any(x => x.GetType().Name == view))
            {
                // If the matching view is not a FrameworkElement, the event is raised with a null
                // type.
                OnChamandoModulo((views.FirstOrDefault(x => x.GetType().Name == view) as FrameworkElement)?.DataContext.GetType());
                return;
            }

            _regionManager.Regions[region].RequestNavigate(view, parametros);
        }

        public bool ModuloAberto(string view)
        {
            // Itens is null until SetarItensAbertos has been called.
            return Itens.Any(x => x.NomeView == view);
        }

        public void SetarItensAbertos(ObservableCollection<IItemBarraTarefa> itens)
        {
            Itens = itens;
        }

        public ObservableCollection<IItemBarraTarefa> Itens { get; protected set; }
    }
}
