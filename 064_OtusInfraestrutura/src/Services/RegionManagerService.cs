/*
 * Wraps Prism's IRegionManager behind named-region operations: opening a view, deactivating views,
 * removing views, and returning to the previously active view. Every method looks up the region by
 * name on each call. AbrirVisao, with its default limparJornada, clears the navigation journal,
 * and that clear limits how far AbrirUltimaVisaoAtiva can later go back.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;

namespace Otus.Infraestrutura.Services
{
    public class RegionManagerService : IRegionManagerService
    {
        private readonly IRegionManager _regionManager;

        public RegionManagerService(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        /// <summary>
        /// With limparJornada true, the journal is cleared before navigating, so the view being
        /// opened becomes the oldest entry and going back cannot return past it.
        /// </summary>
        public void AbrirVisao(string regiao, string visao, bool limparJornada = true, NavigationParameters parametros = null)
        {
            if (limparJornada)
                _regionManager.Regions[regiao].NavigationService.Journal.Clear();

            _regionManager.Regions[regiao].RequestNavigate(visao, parametros);
        }

        /// <summary>
        /// Deactivates every currently active view in the region but leaves the views registered,
        /// so they can be activated again later.
        /// </summary>
        public void DesativarVisao(string regiao)
        {
            foreach (var view in _regionManager.Regions[regiao].ActiveViews)
            {
                _regionManager.Regions[regiao].Deactivate(view);
            }
        }

        public void RemoverVisao(string regiao)
        {
            // Disposes the view model of each view whose DataContext is a NavigationBase; views
            // that aren't FrameworkElements or have another DataContext are skipped by the
            // null-conditional casts.
            foreach (var view in _regionManager.Regions[regiao].Views)
            {
                ((view as System.Windows.FrameworkElement)?.DataContext as NavigationBase)?.Dispose();
            }

            // Removal happens after disposal, because the Views collection is what the loop reads
            // the view models from.
            _regionManager.Regions[regiao].RemoveAll();
        }

        /// <summary>
        /// Prefers journal history; when there is none, it falls back to activating the last view
        /// in the region's Views, and does nothing if the region is empty.
        /// </summary>
        public void AbrirUltimaVisaoAtiva(string regiao)
        {
            if (_regionManager.Regions[regiao].NavigationService.Journal.CanGoBack)
            {
                _regionManager.Regions[regiao].NavigationService.Journal.GoBack();
            }
            else
            {
                var view = _regionManager.Regions[regiao].Views.LastOrDefault();
                if (view != null)
                {
                    _regionManager.Regions[regiao].Activate(view);
                }
            }
        }
    }
}
