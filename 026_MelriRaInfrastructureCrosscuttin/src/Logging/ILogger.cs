using System;

namespace MelriRa.Infrastructure.Crosscutting.Logging
{
    /// <summary>
    /// The program's log. Messages may hold {0}-style places filled from args.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message, params object[] args);

        void LogInfo(string message, params object[] args);

        void LogWarning(string message, params object[] args);

        void LogError(string message, params object[] args);

        void LogError(string message, Exception exception, params object[] args);
    }
}
