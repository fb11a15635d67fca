/*
 * Holds an e-commerce API reference and at most one polling thread, which it starts when given and
 * aborts on stop. IsMonitoring is true while a thread is held, and Parar expects one to have been
 * set.
 */
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public class ApiEcommerceServiceEmpresa
    {
        private readonly IApiEcommerce _api;

        private Thread _threadPooling;

        /// <summary>
        /// With this constructor Api stays null.
        /// </summary>
        public ApiEcommerceServiceEmpresa()
        {
        }

        public ApiEcommerceServiceEmpresa(IApiEcommerce api)
        {
            _api = api;
        }

        public virtual IApiEcommerce Api => _api;

        public virtual Thread ThreadPooling
        {
            get
            {
                return _threadPooling;
            }
            private set
            {
                _threadPooling = value;
            }
        }

        public virtual bool IsMonitoring
        {
            get 
            { 
                return ThreadPooling != null;
            }
        }

        public virtual void SetarPollingAction(Thread thread)
        {
            // A thread passed while another is held is ignored and never started.
            if (ThreadPooling == null)
            {
                ThreadPooling = thread;
                ThreadPooling.Start();
            }
        }

        public virtual void Parar()
        {
            ThreadPooling.Abort();
            // Clearing the field makes IsMonitoring false and lets SetarPollingAction accept and
            // start a new thread.
            ThreadPooling = null;
        }
    }
}
