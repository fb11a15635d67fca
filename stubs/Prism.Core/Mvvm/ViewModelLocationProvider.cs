// Stand-in for Prism 6's Prism.Mvvm.ViewModelLocationProvider (Prism.Core): finds a view's view model
// by the naming convention (…Views.NameView → …ViewModels.NameViewModel) and builds it with the
// factory that the bootstrapper sets.
using System;
using System.Globalization;
using System.Reflection;

namespace Prism.Mvvm
{
    public static class ViewModelLocationProvider
    {
        private static Func<Type, object> _defaultViewModelFactory = Activator.CreateInstance;

        public static void SetDefaultViewModelFactory(Func<Type, object> viewModelFactory)
        {
            _defaultViewModelFactory = viewModelFactory;
        }

        /// <summary>Builds the view model of the view, if its type is found, and hands it to setDataContext.</summary>
        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContext)
        {
            var viewModelType = ViewModelType(view.GetType());
            if (viewModelType == null)
            {
                return;
            }
            setDataContext(view, _defaultViewModelFactory(viewModelType));
        }

        private static Type ViewModelType(Type viewType)
        {
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var suffix = viewName.EndsWith("View") ? "Model" : "ViewModel";
            var assemblyName = viewType.GetTypeInfo().Assembly.FullName;
            return Type.GetType(string.Format(CultureInfo.InvariantCulture, "{0}{1}, {2}", viewName, suffix, assemblyName));
        }
    }
}
