/*
 * Opens or closes a fixed set of WCF service hosts together, publishing a marker event through
 * IEventPublisher before and after each batch. Start and Stop walk the list in its original order.
 * Subscribers get the Antes event before any host changes state and the Depois event only after
 * the loop over every host completes. Dispose stops the hosts and then drops both references,
 * after which Iniciado reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MelriRa.Distributed.Wcf.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Event;

namespace MelriRa.Distributed.Wcf.Main
{
    public class ServiceHostEngine : IDisposable
    {
        private IList<ServiceHost> _services;
        private IEventPublisher _eventPublisher;

        public bool Iniciado
        {
            get
            {
                // Returns true only when at least one host exists and every host is Opened. An
                // empty list, or any host that is still opening, faulted or closed, gives false.
                return _services != null &&
                       _services.Any() &&
                       _services.All(x => x.State == CommunicationState.Opened);
            }
        }

        public ServiceHostEngine(IEnumerable<ServiceHost> services, IEventPublisher eventPublisher)
        {
            // The sequence is copied to a list so it is enumerated once, which guarantees that
            // Start and Stop act on the same host instances.
            _services = services.ToList();
            _eventPublisher = eventPublisher;
        }


        public void Start()
        {
            OnAntesIniciarServicos();
            foreach (var service in _services)
            {
                service.Open();
            }
            OnDepoisIniciarServicos();
        }

        public void Stop()
        {
            OnAntesPararServicos();
            foreach (var service in _services)
            {
                service.Close();
            }
            OnDepoisPararServicos();
        }

        protected virtual void OnAntesIniciarServicos()
        {
            _eventPublisher.Publish(new AntesIniciarServicoEvent());
        }

        protected virtual void OnDepoisIniciarServicos()
        {
            _eventPublisher.Publish(new DepoisIniciarServicoEvent());
        }

        protected virtual void OnAntesPararServicos()
        {
            _eventPublisher.Publish(new AntesPararServicoEvent());
        }

        protected virtual void OnDepoisPararServicos()
        {
            _eventPublisher.Publish(new DepoisPararServicoEvent());
        }

        public void Dispose()
        {
            Stop();
            _services.Clear();
            _services = null;
            _eventPublisher = null;
        }
    }
}
