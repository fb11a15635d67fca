// Stand-in for Prism 6's Prism.Regions.IRegion, Region, SingleActiveRegion, AllActiveRegion and
// IViewsCollection (Prism.Wpf): a named place that holds views, some of them active. A view whose
// KeepAlive (on the view or its DataContext) is false leaves the region once deactivated.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public interface IRegion : INavigateAsync
    {
        string Name { get; set; }

        /// <summary>All views, in order of addition.</summary>
        IViewsCollection Views { get; }

        /// <summary>The active views, in the order of Views.</summary>
        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionNavigationService NavigationService { get; set; }

        IRegionManager Add(object view);

        void Remove(object view);

        void RemoveAll();

        void Activate(object view);

        void Deactivate(object view);
    }

    public class Region : IRegion
    {
        /// <summary>
        /// Views keep their order of addition here, whereas Prism sorts a region's views by its
        /// SortComparison, by default the views' ViewSortHint attributes.
        /// </summary>
        private readonly ObservableCollection<object> _views = new ObservableCollection<object>();
        private readonly ObservableCollection<object> _activeViews = new ObservableCollection<object>();
        private IRegionNavigationService _navigationService;

        public Region()
        {
            Views = new ViewsCollection(_views);
            ActiveViews = new ViewsCollection(_activeViews);
        }

        public string Name { get; set; }

        public IViewsCollection Views { get; }

        public IViewsCollection ActiveViews { get; }

        public IRegionManager RegionManager { get; set; }

        public IRegionNavigationService NavigationService
        {
            get
            {
                // The stub builds a RegionNavigationService directly, whereas Prism resolves
                // IRegionNavigationService from the service locator and then sets its Region, so a
                // registered replacement is not used here.
                if (_navigationService == null)
                {
                    _navigationService = new RegionNavigationService { Region = this };
                }
                return _navigationService;
            }
            set { _navigationService = value; }
        }

        /// <summary>Adds the view, which nested regions then find their region manager through.</summary>
        public virtual IRegionManager Add(object view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }
            if (_views.Contains(view))
            {
                throw new InvalidOperationException("A view já está na região.");
            }
            // A view that already has a region manager keeps it here, whereas Prism sets the
            // region's manager on every DependencyObject view it adds and overwrites any earlier
            // value.
            if (view is DependencyObject dependencyObject && Regions.RegionManager.GetRegionManager(dependencyObject) == null)
            {
                Regions.RegionManager.SetRegionManager(dependencyObject, RegionManager);
            }
            _views.Add(view);
            return RegionManager;
        }

        public virtual void Remove(object view)
        {
            Verificar(view);
            _activeViews.Remove(view);
            _views.Remove(view);
            if (view is DependencyObject dependencyObject && Regions.RegionManager.GetRegionManager(dependencyObject) == RegionManager)
            {
                dependencyObject.ClearValue(Regions.RegionManager.RegionManagerProperty);
            }
        }

        public void RemoveAll()
        {
            foreach (var view in _views.ToList())
            {
                Remove(view);
            }
        }

        public virtual void Activate(object view)
        {
            Verificar(view);
            if (_activeViews.Contains(view))
            {
                return;
            }
            var posicao = _views.TakeWhile(v => v != view).Count(v => _activeViews.Contains(v));
            _activeViews.Insert(posicao, view);
        }

        public virtual void Deactivate(object view)
        {
            Verificar(view);
            if (_activeViews.Remove(view) && !ManterVivo(view))
            {
                Remove(view);
            }
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            NavigationService.RequestNavigate(target, navigationCallback, navigationParameters);
        }

        private void Verificar(object view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }
            if (!_views.Contains(view))
            {
                throw new ArgumentException("A view não está na região.", nameof(view));
            }
        }

        /// <summary>
        /// Only the IRegionMemberLifetime interface is read here; Prism's lifetime behavior also
        /// honours a RegionMemberLifetime attribute on the view's class or on its DataContext's
        /// class.
        /// </summary>
        private static bool ManterVivo(object view)
        {
            var lifetime = view as IRegionMemberLifetime ?? (view as FrameworkElement)?.DataContext as IRegionMemberLifetime;
            return lifetime == null || lifetime.KeepAlive;
        }

        private class ViewsCollection : ReadOnlyObservableCollection<object>, IViewsCollection
        {
            public ViewsCollection(ObservableCollection<object> list) : base(list)
            {
            }
        }
    }

    /// <summary>A region that shows one view at a time: activating a view deactivates the other.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            var atual = ActiveViews.FirstOrDefault();
            if (atual != null && atual != view)
            {
                Deactivate(atual);
            }
            base.Activate(view);
        }
    }

    /// <summary>A region whose views are all active, always.</summary>
    public class AllActiveRegion : Region
    {
        public override IRegionManager Add(object view)
        {
            var regionManager = base.Add(view);
            Activate(view);
            return regionManager;
        }

        public override void Deactivate(object view)
        {
            throw new InvalidOperationException("Uma região com todas as views ativas não desativa views.");
        }
    }
}
