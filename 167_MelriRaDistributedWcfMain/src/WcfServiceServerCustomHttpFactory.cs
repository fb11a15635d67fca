/*
 * Hosts the service types marked Protected or NoProtected over ServerCustomBinding, choosing the
 * content encryption per type. For each host it first adds the endpoint. It then installs a
 * ServerAuthenticationManager built from IUsuarioAppService, ITokenAppService and
 * IHabilitacaoAppService resolved from the container. Finally it adds a ServerAuthorizationPolicy,
 * all before the host is returned for opening.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Policy;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Boot;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Bindings;
using MelriRa.Distributed.Wcf.Core.Encodings;
using MelriRa.Distributed.Wcf.Core.Policys;
using MelriRa.Infrastructure.Crosscutting.Model;
using Binding = System.ServiceModel.Channels.Binding;

namespace MelriRa.Distributed.Wcf.Main
{
    public class WcfServiceServerCustomHttpFactory : WcfServiceHttpFactory
    {
        public WcfServiceServerCustomHttpFactory(EndPointWcf endPoint) : base(endPoint)
        {

        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            var serviceHost = base.CreateServiceHost(serviceType, baseAddresses);
            // Close, open and receive timeouts are 12 hours, and message and buffer sizes are
            // Int32.MaxValue; SendTimeout is not set here.
            var binding = new ServerCustomBinding(GetContentEncryption(serviceType))
            {
                TextEncoding = Encoding.UTF8,
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                CloseTimeout = new TimeSpan(12, 0, 0),
                OpenTimeout = new TimeSpan(12, 0, 0),
                ReceiveTimeout = new TimeSpan(12, 0, 0),
            };
            ApplyEndPoint(serviceHost, binding);
            ApplyAuthenticationManager(serviceHost);
            ApplyAuthorizationPolicy(serviceHost);

            return serviceHost;
        }

        protected void ApplyAuthenticationManager(ServiceHostBase host)
        { 
            host.Authentication.ServiceAuthenticationManager = new ServerAuthenticationManager(
                Container.GetInstance<IUsuarioAppService>(),
                Container.GetInstance<ITokenAppService>(),
                Container.GetInstance<IHabilitacaoAppService>());
        }

        protected void ApplyAuthorizationPolicy(ServiceHostBase host)
        {
            var policies = new List<IAuthorizationPolicy> { new ServerAuthorizationPolicy() };
            host.Authorization.ExternalAuthorizationPolicies = policies.AsReadOnly();
            // Custom mode makes WCF set the thread principal from the Principal entry that the
            // external authorization policies place in the evaluation context.
            host.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.Custom;
        }

        private ContentEncryptionType GetContentEncryption(Type serviceType)
        {
            // A type marked only NoProtected gets TripleDES, while any type carrying Protected
            // gets AES_256.
            if (serviceType.GetCustomAttributes(typeof(ProtectedAttribute), true).Length == 0)
                return ContentEncryptionType.TripleDES;
            return ContentEncryptionType.AES_256;
        }

        /// <summary>
        /// Selects types carrying either attribute; a type carrying both still yields one host,
        /// which uses AES_256.
        /// </summary>
        public override IEnumerable<ServiceHost> Servicos => Tipos.Where(t => t.GetCustomAttributes(typeof(ProtectedAttribute), true).Length > 0 ||
                                                                              t.GetCustomAttributes(typeof(NoProtectedAttribute), true).Length > 0)
                                                                     .Select(CreateServiceHostEx);
    }
}
