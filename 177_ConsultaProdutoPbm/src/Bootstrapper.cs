/*
 * Builds the process-wide dependency container once, in a static constructor that runs before
 * Bootstrapper.Container is first read. It registers a logger, a lazily created actor system, and
 * a client configuration read from an XML file. If reading the configuration fails, the error is
 * logged and the process is killed, so callers never get a container without configuration.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.File;
using NLog;
using System;
using System.Diagnostics;
using SimpleInjector;
using MelriRa.Infrastructure.Crosscutting.File;

namespace ConsultaProdutoPbm
{
    public static class Bootstrapper
    {
        public static readonly Container Container;

        static Bootstrapper()
        {
            Container container = new Container();

            Logger logger = LogManager.GetCurrentClassLogger();

            container.Register(() => logger);

            // The factory delegate runs only on the first resolution of IClientActorSystem, so the
            // actor system is created when Program asks for it, not here.
            container.RegisterSingleton<IClientActorSystem>(() => container.GetInstance<ConsultaProdutoPbmClientActorSystem>().Criar("ZenrizoClientConsultaProdutoPbm"));

            try
            {
                RegistrarConfiguracao(container);
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                Process
                    .GetCurrentProcess()
                    .Kill();
            }

            Container = container;
        }

        private static void RegistrarConfiguracao(Container container)
        {
            XmlFileFactory.SetCurrent(new XmlConfiguracaoSistemaG6FileFactory());

            var configuracaoServer = XmlFileFactory.Create().Read<ConfiguracaoClient>();

            container.RegisterSingleton(configuracaoServer);
        }
    }
}
