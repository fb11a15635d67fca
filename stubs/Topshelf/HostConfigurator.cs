// Stand-in for Topshelf's HostConfigurator (the Topshelf package is served by no registry): the
// settings the programs give their host. Installing as a Windows service is not part of the
// stand-in, so the account and start mode are only taken in.
using System;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;

namespace Topshelf
{
    public class HostConfigurator
    {
        private Action<HostSettings> _runService;
        private string _serviceName;
        private string _displayName;
        private string _description;

        internal Action<string> Log { get; set; } = Console.WriteLine;

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var service = new ServiceConfigurator<T>();
            configure(service);
            _runService = settings => service.Run(settings, Log);
        }

        public void RunAsLocalSystem()
        {
        }

        public void StartAutomaticallyDelayed()
        {
        }

        public void SetServiceName(string name)
        {
            _serviceName = name;
        }

        public void SetDisplayName(string name)
        {
            _displayName = name;
        }

        public void SetDescription(string description)
        {
            _description = description;
        }

        internal void Run()
        {
            if (_runService == null)
            {
                throw new InvalidOperationException("No service was configured.");
            }

            _runService(new HostSettings(_serviceName, _displayName ?? _serviceName, _description));
        }
    }
}
