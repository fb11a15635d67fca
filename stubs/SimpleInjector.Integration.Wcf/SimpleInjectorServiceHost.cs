// Stand-in for SimpleInjector.Integration.Wcf.SimpleInjectorServiceHost (not served): a WCF ServiceHost
// whose service instances the container creates, so that services take their dependencies through
// their constructors.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SimpleInjector.Integration.Wcf
{
    public class SimpleInjectorServiceHost : ServiceHost
    {
        private readonly Container container;

        public SimpleInjectorServiceHost(Container container, Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
            this.container = container;
        }

        protected override void OnOpening()
        {
            Description.Behaviors.Add(new ComportamentoContainer(container, Description.ServiceType));
            base.OnOpening();
        }

        private sealed class ComportamentoContainer : IServiceBehavior, IInstanceProvider
        {
            private readonly Container container;
            private readonly Type tipoServico;

            public ComportamentoContainer(Container container, Type tipoServico)
            {
                this.container = container;
                this.tipoServico = tipoServico;
            }

            public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
                foreach (var canal in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
                    foreach (var endpoint in canal.Endpoints.Where(e => !e.IsSystemEndpoint))
                        endpoint.DispatchRuntime.InstanceProvider = this;
            }

            public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
                Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
            {
            }

            public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
            }

            public object GetInstance(InstanceContext instanceContext) => container.GetInstance(tipoServico);

            public object GetInstance(InstanceContext instanceContext, Message message) => GetInstance(instanceContext);

            public void ReleaseInstance(InstanceContext instanceContext, object instance)
            {
            }
        }
    }
}
