using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Services;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Event;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Servidor.Infra.Interfaces;
using Servidor.Infra.Model;
using Servidor.Infra.Services;
using Servidor.Shell.Views;

namespace Servidor.Boot
{
    /// <summary>
    /// Starts the server's window: the container with the services that the shell and the server
    /// modules take, the shell window, then the modules found in the Modulos folder (the initial
    /// module at once, the others when asked for by name).
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<ShellView>();
        }

        protected override void InitializeShell()
        {
            Application.Current.MainWindow.Show();
        }

        /// <summary>
        /// Relative to the working directory, as the client's.
        /// </summary>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            return new DirectoryModuleCatalog { ModulePath = @".\Modulos" };
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            // One publisher for the window: the shell hears the menu events the modules publish.
            Container.RegisterType<IEventPublisher, EventPublisher>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IInstanciaService, InstanciaService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IInicializacaoService, InicializacaoService>();
            Container.RegisterType<IBackupService, BackupService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IManutencaoService, ManutencaoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPafService, PafService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImportarExportarService, ImportarExportarService>(new ContainerControlledLifetimeManager());
            // Kept by the distributed services' container, which InstanciaService reads.
            Container.RegisterType<IFarmaciaPopularIdentificacaoService>(new InjectionFactory(container =>
                container.Resolve<IInstanciaService>().RetornarInstancia<IFarmaciaPopularIdentificacaoService>()));
        }
    }
}
