// Stand-in for Topshelf's HostFactory (the Topshelf package is served by no registry): configures
// the service and runs it in the console until Ctrl+C stops it.
using System;

namespace Topshelf
{
    public static class HostFactory
    {
        public static void Run(Action<HostConfigurator> configure)
        {
            var configurator = new HostConfigurator();
            configure(configurator);
            configurator.Run();
        }
    }
}
