// Stand-in for Prism 6's Prism.Bootstrapper (Prism.Wpf): the start-up steps that a container's
// bootstrapper runs in order (see Prism.Unity.UnityBootstrapper).
using System.Windows;
using Prism.Modularity;

namespace Prism
{
    public abstract class Bootstrapper
    {
        protected DependencyObject Shell { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected abstract void InitializeModules();

        public void Run()
        {
            Run(true);
        }

        public abstract void Run(bool runWithDefaultConfiguration);
    }
}
