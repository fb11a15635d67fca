/*
 * Base for the factories that turn attributed service classes into SimpleInjector-backed WCF
 * hosts, with service instances resolved from the bootstrapper's container. Candidate types are
 * those in this assembly that carry ServiceBehaviorAttribute. Subclasses filter these candidates
 * in Servicos and add bindings in their CreateServiceHost overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using MelriRa.Distributed.Boot;
using MelriRa.Infrastructure.Crosscutting.Model;
using SimpleInjector;
using SimpleInjector.Integration.Wcf;

namespace MelriRa.Distributed.Wcf.Main
{
    public abstract class WcfServiceHttpFactory : SimpleInjectorServiceHostFactory
    {
        protected readonly EndPointWcf _endPoint;
        protected Container Container = Bootstrapper.Container;
        protected Type Interface;
        protected Uri[] Uri;

        public abstract IEnumerable<ServiceHost> Servicos { get; }

        protected IEnumerable<Type> Tipos => Assembly.GetExecutingAssembly()
                                                .GetTypes()
                                                .Where(type =>
                                                    type.GetCustomAttributes(typeof(ServiceBehaviorAttribute), true).Length > 0);

        protected WcfServiceHttpFactory(EndPointWcf endPoint)
        {
            _endPoint = endPoint;
        }

        /// <summary>
        /// ProcessarUri stores Interface and Uri in fields that ApplyEndPoint reads afterwards. A
        /// derived override must therefore call this base first and add its endpoint before another
        /// host is created. The baseAddresses argument is ignored in favour of the computed Uri.
        /// </summary>
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            ProcessarUri(serviceType);
            return new SimpleInjectorServiceHost(Container, serviceType, Uri);
        }

        protected virtual void ProcessarUri(Type serviceType)
        {
            Interface = serviceType.GetInterfaces().FirstOrDefault();
            Uri = new[] { new Uri($"http://{_endPoint}/{Interface?.Name}") };
        }

        protected virtual void ApplyEndPoint(ServiceHost host, System.ServiceModel.Channels.Binding binding)
        {
            host.AddServiceEndpoint(Interface, binding, Uri[0]);
        }

        public ServiceHost CreateServiceHostEx(Type serviceType)
        {
            return CreateServiceHost(serviceType, Uri);
        }
    }
}
