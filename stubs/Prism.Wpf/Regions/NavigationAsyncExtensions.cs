// Stand-in for Prism 6's Prism.Regions.NavigationAsyncExtensions (Prism.Wpf): navigation by view name.
using System;

namespace Prism.Regions
{
    /// <summary>
    /// Only string targets are covered here; Prism also has overloads that take a Uri target, or a
    /// callback without parameters.
    /// </summary>
    public static class NavigationAsyncExtensions
    {
        public static void RequestNavigate(this INavigateAsync navigation, string target)
        {
            navigation.RequestNavigate(target, nr => { }, null);
        }

        public static void RequestNavigate(this INavigateAsync navigation, string target, NavigationParameters navigationParameters)
        {
            navigation.RequestNavigate(target, nr => { }, navigationParameters);
        }

        public static void RequestNavigate(this INavigateAsync navigation, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            navigation.RequestNavigate(new Uri(target, UriKind.RelativeOrAbsolute), navigationCallback, navigationParameters);
        }
    }
}
