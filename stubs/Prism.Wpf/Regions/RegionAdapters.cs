// Stand-in for Prism 6's region adapters (Prism.Wpf): the region kind that each host control gets and
// how it shows the views. A ContentControl shows its one active view; a Selector lists the views and
// selects the active one; another ItemsControl lists them all, all active.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Prism.Regions
{
    internal static class RegionAdapters
    {
        public static IRegion Adaptar(DependencyObject alvo)
        {
            switch (alvo)
            {
                case ContentControl contentControl:
                    return ContentControl(contentControl);
                case Selector selector:
                    return Selector(selector);
                case ItemsControl itemsControl:
                    var regiao = new AllActiveRegion();
                    itemsControl.ItemsSource = regiao.Views;
                    return regiao;
                default:
                    throw new InvalidOperationException($"Nenhum adaptador de região para {alvo.GetType().FullName}.");
            }
        }

        private static IRegion ContentControl(ContentControl contentControl)
        {
            var regiao = new SingleActiveRegion();
            regiao.ActiveViews.CollectionChanged += (s, e) => contentControl.Content = regiao.ActiveViews.FirstOrDefault();
            // The first view added is shown while no other is active.
            regiao.Views.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null && !regiao.ActiveViews.Any())
                {
                    regiao.Activate(e.NewItems[0]);
                }
            };
            return regiao;
        }

        private static IRegion Selector(Selector selector)
        {
            var regiao = new Region();
            selector.ItemsSource = regiao.Views;
            regiao.ActiveViews.CollectionChanged += (s, e) =>
            {
                var ativa = regiao.ActiveViews.LastOrDefault();
                if (ativa != null && selector.SelectedItem != ativa)
                {
                    selector.SelectedItem = ativa;
                }
            };
            selector.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource != selector)
                {
                    return;
                }
                foreach (var item in e.RemovedItems.Cast<object>().Where(i => regiao.ActiveViews.Contains(i)))
                {
                    regiao.Deactivate(item);
                }
                foreach (var item in e.AddedItems.Cast<object>().Where(i => regiao.Views.Contains(i)))
                {
                    regiao.Activate(item);
                }
            };
            return regiao;
        }
    }
}
