/*
 * Sends NLog output at Debug level and above to the Windows event log. Then hosts
 * SincronizacaoService as a Windows service through Topshelf, taking the service's actor system
 * and logger from Bootstrapper's container.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using Topshelf;
using Topshelf.NLog;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;
using LogLevel = NLog.LogLevel;

namespace Sincronizador
{
    class Program
    {
        static void Main(string[] args)
        {
            var config = new LoggingConfiguration();
            var eventLogTarget = new EventLogTarget
            {
                Layout = "${message}"
            };
            config.AddTarget("event", eventLogTarget);
            config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, eventLogTarget));
            // The event log configuration is assigned before the container is touched and before
            // Topshelf's NLog integration runs.
            LogManager.Configuration = config;

            // Reading this field runs Bootstrapper's static constructor, which performs all
            // registrations.
            var container = Bootstrapper.Container;

            HostFactory.Run(configurator =>
            {              
                configurator.Service<SincronizacaoService>(s =>
                {
                    // Resolving IClientActorSystem here creates the singleton actor system the
                    // first time the service is constructed.
                    s.ConstructUsing(name =>
                        new SincronizacaoService(container.GetInstance<IClientActorSystem>(), container.GetInstance<Logger>()));
                    // Start and stop are handed straight to the service instance, which passes
                    // them on to the actor system.
                    s.WhenStarted((service, control) => service.Start(control));
                    s.WhenStopped((service, control) => service.Stop(control));
                });

                configurator.RunAsLocalSystem();
                configurator.UseNLog();
                configurator.SetDescription("Serviço de sincronização das bases de dados Nimbus");
                configurator.SetDisplayName("Sincronizador Nimbus");
                configurator.SetServiceName("SincronizadorZenrizo");
                // Registered to start automatically, with delayed start, under the LocalSystem
                // account set above.
                configurator.StartAutomaticallyDelayed();
            });
        }
    }
}
