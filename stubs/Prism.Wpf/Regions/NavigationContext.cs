// Stand-in for Prism 6's Prism.Regions.NavigationContext, NavigationResult and the navigation
// event arguments (Prism.Wpf): one navigation request, its outcome and what the events report.
using System;

namespace Prism.Regions
{
    public class NavigationContext
    {
        /// <summary>Parameters are copied, so what the views add to them stays in this navigation.</summary>
        public NavigationContext(IRegionNavigationService navigationService, Uri uri, NavigationParameters navigationParameters)
        {
            NavigationService = navigationService;
            Uri = uri;
            Parameters = new NavigationParameters();
            if (navigationParameters != null)
            {
                foreach (var parametro in navigationParameters)
                {
                    Parameters.Add(parametro.Key, parametro.Value);
                }
            }
        }

        public IRegionNavigationService NavigationService { get; }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }
    }

    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            Context = context;
            Error = error;
            Result = false;
        }

        public NavigationContext Context { get; }

        public bool? Result { get; }

        public Exception Error { get; }
    }

    public class RegionNavigationEventArgs : EventArgs
    {
        public RegionNavigationEventArgs(NavigationContext navigationContext)
        {
            NavigationContext = navigationContext ?? throw new ArgumentNullException(nameof(navigationContext));
        }

        public NavigationContext NavigationContext { get; }

        public Uri Uri => NavigationContext.Uri;
    }

    public class RegionNavigationFailedEventArgs : EventArgs
    {
        public RegionNavigationFailedEventArgs(NavigationContext navigationContext, Exception error)
        {
            NavigationContext = navigationContext ?? throw new ArgumentNullException(nameof(navigationContext));
            Error = error;
        }

        public NavigationContext NavigationContext { get; }

        /// <summary>The exception that stopped the navigation; null when a view refused it.</summary>
        public Exception Error { get; }
    }
}
