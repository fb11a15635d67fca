/*
 * Builds plain SOAP hosts over BasicHttpBinding for every service type that carries none of the
 * Protected, NoProtected or WebHttp attributes. This is exactly the set of types the other two
 * factories leave out. The base class builds the host at the address set by ProcessarUri, and this
 * override adds a single endpoint with 12-hour timeouts and incoming messages allowed up to
 * Int32.MaxValue bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Distributed.Wcf.Main
{
    public class WcfServiceBasicHttpFactory : WcfServiceHttpFactory
    {
        public WcfServiceBasicHttpFactory(EndPointWcf endPoint) : base(endPoint)
        {

        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            var serviceHost = base.CreateServiceHost(serviceType, baseAddresses);
            ApplyEndPoint(serviceHost, new BasicHttpBinding
            {
                OpenTimeout = new TimeSpan(12, 0, 0),
                ReceiveTimeout = new TimeSpan(12, 0, 0),
                CloseTimeout = new TimeSpan(12, 0, 0),
                SendTimeout = new TimeSpan(12, 0, 0),
                MaxReceivedMessageSize = Int32.MaxValue
            });
            return serviceHost;
        }

        /// <summary>
        /// The selection is lazy: each enumeration runs the Select again and creates new host
        /// instances.
        /// </summary>
        public override IEnumerable<ServiceHost> Servicos => Tipos.Where(t => t.GetCustomAttributes(typeof(ProtectedAttribute), true).Length == 0 &&
                                                                              t.GetCustomAttributes(typeof(WebHttpAttribute), true).Length == 0 &&
                                                                              t.GetCustomAttributes(typeof(NoProtectedAttribute), true).Length == 0).Select(CreateServiceHostEx);
    }
}
