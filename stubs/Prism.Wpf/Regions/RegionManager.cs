// Stand-in for Prism 6's Prism.Regions.IRegionManager, RegionManager and IRegionCollection
// (Prism.Wpf): the named regions of the application, which tell when one is added. In XAML,
// RegionManager.RegionName makes the control a region of the region manager found on it or on its
// parents (the bootstrapper sets it on the shell, and a region sets it on the views added to it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Prism.Regions
{
    public interface IRegionCollection : IEnumerable<IRegion>, INotifyCollectionChanged
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(AoMudarNomeRegiao));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        // The region a control hosts, once created.
        private static readonly DependencyProperty RegiaoProperty = DependencyProperty.RegisterAttached(
            "Regiao", typeof(IRegion), typeof(RegionManager), new PropertyMetadata(null));

        // Controls named as regions that found no region manager yet.
        private static readonly List<WeakReference> Pendentes = new List<WeakReference>();

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        /// <summary>Navigates the region of that name; a name with no region gives a failed result.</summary>
        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            if (Regions.ContainsRegionWithName(regionName))
            {
                Regions[regionName].RequestNavigate(source, navigationParameters);
            }
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        /// <summary>Creates the regions still waiting for a region manager, where one is found now.</summary>
        public static void UpdateRegions()
        {
            foreach (var alvo in Pendentes.Select(p => p.Target).OfType<DependencyObject>().ToList())
            {
                CriarRegiao(alvo);
            }
        }

        private static void AoMudarNomeRegiao(DependencyObject alvo, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(alvo) || e.NewValue == null)
            {
                return;
            }
            if (!CriarRegiao(alvo) && alvo is FrameworkElement elemento)
            {
                elemento.Loaded += AoCarregar;
            }
        }

        private static void AoCarregar(object sender, RoutedEventArgs e)
        {
            var elemento = (FrameworkElement)sender;
            if (CriarRegiao(elemento))
            {
                elemento.Loaded -= AoCarregar;
            }
        }

        private static bool CriarRegiao(DependencyObject alvo)
        {
            lock (Pendentes)
            {
                Pendentes.RemoveAll(p => !p.IsAlive || p.Target == alvo);
            }
            if (alvo.GetValue(RegiaoProperty) != null)
            {
                return true;
            }
            var regionManager = Procurar(alvo);
            if (regionManager == null)
            {
                lock (Pendentes)
                {
                    Pendentes.Add(new WeakReference(alvo));
                }
                return false;
            }
            // The adapter comes from a fixed switch on the control type. Prism takes it from the
            // RegionAdapterMappings set up by the bootstrapper, so a custom adapter registered
            // there takes no part here.
            var regiao = RegionAdapters.Adaptar(alvo);
            regiao.Name = GetRegionName(alvo);
            alvo.SetValue(RegiaoProperty, regiao);
            regionManager.Regions.Add(regiao);
            return true;
        }

        /// <summary>The region manager set on the control or on its nearest parent, logical or visual.</summary>
        private static IRegionManager Procurar(DependencyObject alvo)
        {
            for (var atual = alvo; atual != null; atual = Pai(atual))
            {
                var regionManager = GetRegionManager(atual);
                if (regionManager != null)
                {
                    return regionManager;
                }
            }
            return null;
        }

        private static DependencyObject Pai(DependencyObject filho)
        {
            return LogicalTreeHelper.GetParent(filho)
                ?? (filho is Visual ? VisualTreeHelper.GetParent(filho) : null)
                ?? (filho as FrameworkElement)?.TemplatedParent;
        }

        /// <summary>
        /// Prism's region collection first runs UpdateRegions when it is indexed, enumerated or
        /// asked ContainsRegionWithName, so pending regions get created before the lookup. This
        /// stub finds only regions already created, and a control still waiting for a region
        /// manager stays absent until Loaded or an explicit UpdateRegions creates its region.
        /// </summary>
        private class RegionCollection : IRegionCollection
        {
            private readonly List<IRegion> _regions = new List<IRegion>();
            private readonly IRegionManager _regionManager;

            public RegionCollection(IRegionManager regionManager)
            {
                _regionManager = regionManager;
            }

            public event NotifyCollectionChangedEventHandler CollectionChanged;

            public IRegion this[string regionName]
            {
                get
                {
                    return _regions.FirstOrDefault(r => r.Name == regionName)
                        ?? throw new KeyNotFoundException($"A região {regionName} não está no gerenciador de regiões.");
                }
            }

            public void Add(IRegion region)
            {
                if (region.Name == null)
                {
                    throw new InvalidOperationException("Uma região sem nome não entra no gerenciador de regiões.");
                }
                if (ContainsRegionWithName(region.Name))
                {
                    throw new ArgumentException($"A região {region.Name} já está no gerenciador de regiões.");
                }
                _regions.Add(region);
                region.RegionManager = _regionManager;
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, region, _regions.Count - 1));
            }

            public bool ContainsRegionWithName(string regionName)
            {
                return _regions.Any(r => r.Name == regionName);
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                return _regions.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
