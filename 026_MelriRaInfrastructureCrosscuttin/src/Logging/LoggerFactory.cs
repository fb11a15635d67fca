namespace MelriRa.Infrastructure.Crosscutting.Logging
{
    /// <summary>
    /// Hands out the log of the factory set last with SetCurrent.
    /// </summary>
    public static class LoggerFactory
    {
        private static ILoggerFactory _current;

        public static void SetCurrent(ILoggerFactory factory)
        {
            _current = factory;
        }

        public static ILogger CreateLog()
        {
            return _current.Create();
        }
    }
}
