/*
 * Entry point for a one-shot barcode lookup. It sets up event-log output, resolves the container,
 * and, given a barcode as the first argument, sends a request to the client actor. The main thread
 * then spins until the actor system terminates, at which point the termination action kills the
 * process.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using NLog;
using NLog.Config;
using NLog.Targets;
using SimpleInjector;
using System;
using System.Diagnostics;

namespace ConsultaProdutoPbm
{
    class Program
    {
        static void Main(string[] args)
        {
            ConfigurarLog();

            var container = Bootstrapper.Container;
            var logger = container.GetInstance<Logger>();

            try
            {
                // Only the first argument is used. With none, the method logs an empty barcode and
                // returns without starting the actor system.
                var codigoBarras = args.Length == 0 ? null : args[0];

                logger.Info($"Código de barras: {codigoBarras}");

                if (codigoBarras == null)
                {
                    return;
                }

                bool trabalhando = true;

                var system = container.GetInstance<IClientActorSystem>() as ConsultaProdutoPbmClientActorSystem;
                system.SetarAcaoTerminar(() =>
                {
                    trabalhando = false;
                    Process
                        .GetCurrentProcess()
                        .Kill();
                });

                system.Criar<ConsultaProdutoPbmClientActor>()
                    .Tell(
                        new PesquisarProdutoVidaLinkRequest(
                            codigoBarras, 
                            container.GetInstance<MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoClient>().IdEmpresaLocal));

                // Busy-waits; the flag is cleared only by the termination action, which also kills
                // the process.
                while (trabalhando)
                {
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private static void ConfigurarLog()
        {
            var config = new LoggingConfiguration();

            var eventLogTarget = new EventLogTarget();
            eventLogTarget.Layout = "${message}";

            config.AddTarget("event", eventLogTarget);
            // Every logger name at Debug level and above goes to the event log, with only the
            // message text.
            config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, eventLogTarget));

            LogManager.Configuration = config;
        }
    }
}
