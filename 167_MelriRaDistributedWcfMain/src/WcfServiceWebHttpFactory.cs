/*
 * Hosts every type carrying WebHttpAttribute over WebHttpBinding, with size limits and reader
 * quotas raised to Int32.MaxValue. The address comes from the attribute's Endpoint or, if that is
 * empty, from the interface name. Each endpoint gets WebHttpBehavior, and the host publishes
 * metadata over HTTP GET. Types not exempted by DeveAplicarAutenticacao then get
 * ServerAuthorizationPolicy and an authentication manager. Which manager they get depends on
 * whether the type name contains "Controller".
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Policy;
using System.Linq;
using System.Security.Permissions;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Policys;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Distributed.Wcf.Main
{
    public class WcfServiceWebHttpFactory : WcfServiceHttpFactory
    {
        public WcfServiceWebHttpFactory(EndPointWcf endPoint) : base(endPoint)
        {

        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            var serviceHost = base.CreateServiceHost(serviceType, baseAddresses);
            ApplyEndPoint(serviceHost, new WebHttpBinding
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                ReaderQuotas =
                {
                    MaxStringContentLength = Int32.MaxValue,
                    MaxArrayLength = Int32.MaxValue,
                    MaxBytesPerRead = Int32.MaxValue
                }
            });

            // Exempted types return here with no authentication manager or external policy
            // installed by this factory.
            if (!DeveAplicarAutenticacao(serviceType))
                return serviceHost;

            ApplyAuthenticationManager(serviceHost, serviceType.Name.Contains("Controller"));
            ApplyAuthorizationPolicy(serviceHost);
            return serviceHost;
        }

        private bool DeveAplicarAutenticacao(Type serviceType)
        {
            // Matching is by substring of the type name, so any class whose name contains one of
            // these strings, such as "AuthControllerV2", is exempted as well.
            return !serviceType.Name.Contains("UsuariosApiService") &&
                   !serviceType.Name.Contains("ColetorDadosModuleService") &&
                   !serviceType.Name.Contains("RestauranteMobileModuleService") &&
                   !serviceType.Name.Contains("ForcaVendasModuleService") &&
                   !serviceType.Name.Contains("ConversorModuleService") &&
                   !serviceType.Name.Contains("UsuarioController") &&
                   !serviceType.Name.Contains("PerfilController") &&
                   !serviceType.Name.Contains("EmpresaController") &&
                   !serviceType.Name.Contains("AuthController") &&
                   !serviceType.Name.Contains("ConfiguracaoController") &&
                   !serviceType.Name.Contains("VersaoServidorController");
        }

        protected override void ProcessarUri(Type serviceType)
        {
            Interface = serviceType.GetInterfaces().FirstOrDefault();
            var element = (WebHttpAttribute[])serviceType.GetCustomAttributes(typeof(WebHttpAttribute), true);
            if (!string.IsNullOrEmpty(element[0].Endpoint))
            {
                Uri = new[] { new Uri($"http://{_endPoint}/api/{element[0].Endpoint}") };
            }
            else
            {
                var name = Interface.Name;
                Uri = name.Contains("ApiService") ?
                    new[] { new Uri($"http://{_endPoint}/api/{name.Substring(1, name.Length - 1).ToLower()}") } :
                    new[] { new Uri($"http://{_endPoint}/{Interface?.Name}") };
            }
        }

        protected override void ApplyEndPoint(ServiceHost host, Binding binding)
        {
            host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });
            host.AddServiceEndpoint(Interface, binding, Uri[0]);

            // WebHttpBehavior is what lets a WebHttpBinding endpoint dispatch plain HTTP requests
            // to operations, so it is added to every endpoint in the description.
            foreach (var endpoint in host.Description.Endpoints.ToList())
            {
                endpoint.Behaviors.Add(new WebHttpBehavior());
            }
        }

        protected void ApplyAuthenticationManager(ServiceHostBase host, bool controller)
        {
            // Controllers get ControllerAuthenticationManager, which also receives
            // IAuthAppService; other services get ServerApiAuthenticationManager without it.
            if (controller)
            {
                host.Authentication.ServiceAuthenticationManager = new ControllerAuthenticationManager(
                    Container.GetInstance<IUsuarioAppService>(),
                    Container.GetInstance<ITokenAppService>(),
                    Container.GetInstance<IAuthAppService>(),
                    Container.GetInstance<IHabilitacaoAppService>());
            }
            else
            {
                 host.Authentication.ServiceAuthenticationManager = new ServerApiAuthenticationManager(
                Container.GetInstance<IUsuarioAppService>(),
                Container.GetInstance<ITokenAppService>(),
                Container.GetInstance<IHabilitacaoAppService>());
            }
        }

        protected void ApplyAuthorizationPolicy(ServiceHostBase host)
        {
            var policies = new List<IAuthorizationPolicy> { new ServerAuthorizationPolicy() };
            host.Authorization.ExternalAuthorizationPolicies = policies.AsReadOnly();
            // As in the custom factory, Custom mode makes WCF take the thread principal from the
            // authorization context built by the external policy.
            host.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.Custom;
        }

        /// <summary>
        /// Like the other factories' Servicos, this is lazy: each enumeration builds new hosts.
        /// </summary>
        public override IEnumerable<ServiceHost> Servicos => Tipos.Where(t => t.GetCustomAttributes(typeof(WebHttpAttribute), true).Length > 0).Select(CreateServiceHostEx);
    }
}
