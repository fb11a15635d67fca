/*
 * Self-hosts Nancy on a fixed local URL, using a CustomNancyBootstrapper built from the instance
 * service, and starts it from the constructor. Start stops any current host first, so calling it
 * again restarts the host. URL reservations are created automatically, and startup exceptions are
 * swallowed.
 */
using Nancy.Hosting.Self;
using Servidor.Infra.Interfaces;
using System;

namespace Servidor.Infra.Services
{
    public class NancyHostService : INancyHostService, IDisposable
    {
        private readonly IInstanciaService _instanciaService;
        private NancyHost _host;

        public NancyHostService(IInstanciaService instanciaService)
        {
            _instanciaService = instanciaService;

            Start();
        }

        public void Start()
        {
            Stop();

            try
            {
                string url = @"http://localhost:12228";

                HostConfiguration configuracao = new HostConfiguration
                {
                    UrlReservations = new UrlReservations { CreateAutomatically = true }
                };

                _host = new NancyHost(new Uri(url), new CustomNancyBootstrapper(_instanciaService), configuracao);
                _host.Start();
            }
            catch (Exception)
            {
            }
        }

        public void Stop()
        {
            // Both calls are null-safe, so Stop can run before any host exists.
            _host?.Stop();
            _host?.Dispose();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
