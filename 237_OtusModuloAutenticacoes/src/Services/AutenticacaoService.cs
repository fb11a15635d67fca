/*
 * Starts the authentication flow. It first makes sure the local Windows service
 * SincronizadorZenrizo is running, then reads the client configuration. If the configuration
 * exists and its IP is valid, it initializes the session service; otherwise it runs the
 * configuration navigations. Instancia resolves the session service from the Unity container on
 * every access instead of storing it.
 */
using System;
using System.ServiceProcess;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Autenticacoes.Services
{
    public class AutenticacaoService : IAutenticacaoService
    {
        private readonly IUnityContainer _container;

        public AutenticacaoService(IUnityContainer container)
        {
            _container = container;
        }

        public ISessaoService Instancia
        {
            get { return _container.Resolve<ISessaoService>(); }
        }

        public void Inicializar()
        {
            IniciarSincronizador();
            var configuracao = _container.Resolve<IConfiguracaoClientService>().ObterConfiguracao();
            // A null configuration and one with IpValido false both lead to Configurar.
            if (!HelperObject.IsNull(configuracao) && configuracao.IpValido)
                Instancia?.Inicializar();
            else
                Configurar();
        }

        public void Configurar()
        {
            // Every INavegacaoConfiguracaoService registered in the container is called in turn;
            // if none is registered, nothing happens.
            foreach (var service in _container.ResolveAll<INavegacaoConfiguracaoService>())
            {
                service.Configurar();
            }
        }

        private void IniciarSincronizador()
        {
            try
            {
                using (ServiceController sc = new ServiceController())
                {
                    sc.MachineName = ".";
                    sc.ServiceName = "SincronizadorZenrizo";
                    // Start is requested only when the service is not already Running.
                    // WaitForStatus blocks for up to 30 seconds and throws on timeout. The catch
                    // turns any failure into a dialog, so Inicializar still goes on to read the
                    // configuration.
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Erro ao inicializar serviço SincronizadorZenrizo. Verifique!", false, HorizontalAlignment.Center);
            }
        }
    }
}
