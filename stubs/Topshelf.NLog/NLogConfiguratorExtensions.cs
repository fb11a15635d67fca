// Stand-in for Topshelf.NLog (the package is served by no registry): the host writes its messages
// to an NLog logger, through the served NLog.
using Topshelf;

namespace Topshelf.NLog
{
    public static class NLogConfiguratorExtensions
    {
        public static void UseNLog(this HostConfigurator configurator)
        {
            var logger = global::NLog.LogManager.GetLogger("Topshelf");
            configurator.Log = message => logger.Info(message);
        }
    }
}
