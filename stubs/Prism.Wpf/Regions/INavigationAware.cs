// Stand-in for Prism 6's Prism.Regions.INavigationAware, IConfirmNavigationRequest and
// IRegionMemberLifetime (Prism.Wpf): what a view, or its DataContext, is told of navigation.
using System;

namespace Prism.Regions
{
    public interface INavigationAware
    {
        /// <summary>Called on the view shown by the navigation.</summary>
        void OnNavigatedTo(NavigationContext navigationContext);

        /// <summary>Whether this existing view serves the navigation; if not, a new one is made.</summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        /// <summary>Called on the active views before the region leaves them.</summary>
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        /// <summary>Asked before leaving the view; the navigation goes on when the callback gets true.</summary>
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public interface IRegionMemberLifetime
    {
        /// <summary>False: the view is removed from its region once it is deactivated.</summary>
        bool KeepAlive { get; }
    }
}
