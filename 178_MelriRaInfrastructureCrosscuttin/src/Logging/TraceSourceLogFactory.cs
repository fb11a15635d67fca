using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Logging
{
    /// <summary>
    /// Logs through System.Diagnostics.TraceSource, so the listeners come from the program's
    /// configuration file.
    /// </summary>
    public class TraceSourceLogFactory : ILoggerFactory
    {
        public ILogger Create()
        {
            return new TraceSourceLog();
        }
    }
}
