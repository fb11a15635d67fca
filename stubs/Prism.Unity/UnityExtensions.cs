// Stand-in for Prism 6's Prism.Unity.UnityExtensions (Prism.Unity.Wpf): a view registered for
// navigation is built by the container when a region navigates to its name.
using Microsoft.Practices.Unity;

namespace Prism.Unity
{
    public static class UnityExtensions
    {
        /// <summary>Registers the view as object under the given name, or its class name.</summary>
        public static IUnityContainer RegisterTypeForNavigation<T>(this IUnityContainer container, string name = null)
        {
            return container.RegisterType(typeof(object), typeof(T), name ?? typeof(T).Name);
        }
    }
}
