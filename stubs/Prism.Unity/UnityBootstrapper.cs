// Stand-in for Prism 6's Prism.Unity.UnityBootstrapper (Prism.Unity.Wpf): builds the application in
// Prism's order: module catalog, container and its registrations, service locator, shell, modules.
using System.Windows;
using IServiceLocator = CommonServiceLocator.IServiceLocator;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Prism.Events;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;

namespace Prism.Unity
{
    public abstract class UnityBootstrapper : Bootstrapper
    {
        private bool _configuracaoPadrao;

        public IUnityContainer Container { get; protected set; }

        public override void Run(bool runWithDefaultConfiguration)
        {
            _configuracaoPadrao = runWithDefaultConfiguration;

            ModuleCatalog = CreateModuleCatalog();
            ConfigureModuleCatalog();

            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            ViewModelLocationProvider.SetDefaultViewModelFactory(tipo => Container.Resolve(tipo));

            Shell = CreateShell();
            if (Shell != null)
            {
                // A Window shell becomes the application's main window here, which Prism's
                // UnityBootstrapper leaves to an overridden InitializeShell.
                if (Shell is Window janela && Application.Current != null)
                {
                    Application.Current.MainWindow = janela;
                }
                RegionManager.SetRegionManager(Shell, Container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell();
            }

            // Modules start here only with the default configuration, whereas Prism's
            // UnityBootstrapper runs InitializeModules whenever the container has an
            // IModuleManager registered.
            if (_configuracaoPadrao)
            {
                InitializeModules();
            }
        }

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        /// <summary>
        /// Registers the module catalog, and with the default configuration the service locator, the
        /// module manager, the region manager and the event aggregator, each one instance.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance(ModuleCatalog);
            if (!_configuracaoPadrao)
            {
                return;
            }
            Container.RegisterType<IServiceLocator, UnityServiceLocatorAdapter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModuleManager, ModuleManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
        }

        protected virtual void ConfigureServiceLocator()
        {
            ServiceLocator.SetLocatorProvider(() => Container.Resolve<IServiceLocator>());
        }

        protected override void InitializeModules()
        {
            Container.Resolve<IModuleManager>().Run();
        }
    }
}
