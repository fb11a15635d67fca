// Stand-in for Topshelf's ServiceConfigurator<T> (the Topshelf package is served by no registry):
// builds the service, starts it, keeps it running in the console until Ctrl+C, then stops it.
using System;
using System.Threading;
using Topshelf.Runtime;

namespace Topshelf.ServiceConfigurators
{
    public class ServiceConfigurator<T> where T : class
    {
        private Func<HostSettings, T> _factory;
        private Func<T, HostControl, bool> _start;
        private Func<T, HostControl, bool> _stop;

        public void ConstructUsing(Func<HostSettings, T> factory)
        {
            _factory = factory;
        }

        public void WhenStarted(Func<T, HostControl, bool> start)
        {
            _start = start;
        }

        public void WhenStopped(Func<T, HostControl, bool> stop)
        {
            _stop = stop;
        }

        internal void Run(HostSettings settings, Action<string> log)
        {
            var control = new ConsoleHostControl();
            var service = _factory(settings);

            log($"Starting {settings.DisplayName} ({settings.ServiceName})");
            if (!_start(service, control))
            {
                log($"{settings.ServiceName} did not start");
                return;
            }

            log($"{settings.ServiceName} is running; press Ctrl+C to stop it");
            using (var stopRequested = new ManualResetEvent(false))
            {
                ConsoleCancelEventHandler onCancel = (sender, e) =>
                {
                    e.Cancel = true;
                    stopRequested.Set();
                };
                Console.CancelKeyPress += onCancel;
                // Ctrl+C is the only stop this stub waits for. Topshelf can also install the
                // program as a Windows service, which the service control manager stops.
                stopRequested.WaitOne();
                Console.CancelKeyPress -= onCancel;
            }

            log($"Stopping {settings.ServiceName}");
            _stop(service, control);
            log($"{settings.ServiceName} stopped");
        }

        private class ConsoleHostControl : HostControl
        {
        }
    }
}
