/*
 * Sends every log call through one shared TraceSource. Each public method only picks the event
 * type (Verbose, Information, Warning or Error) and passes the message, an optional exception and
 * the format arguments to Trace, which builds the text and writes it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Logging
{
    /// <summary>
    /// One TraceSource named "MelriRa" for the whole program.
    /// </summary>
    public class TraceSourceLog : ILogger
    {
        /// <summary>
        /// Static, so every instance shares this one source and its listeners; SourceLevels.All
        /// lets every event type through to them.
        /// </summary>
        private static readonly TraceSource Source = new TraceSource("MelriRa", SourceLevels.All);

        public void Debug(string message, params object[] args) => Trace(TraceEventType.Verbose, message, null, args);

        public void LogInfo(string message, params object[] args) => Trace(TraceEventType.Information, message, null, args);

        public void LogWarning(string message, params object[] args) => Trace(TraceEventType.Warning, message, null, args);

        public void LogError(string message, params object[] args) => Trace(TraceEventType.Error, message, null, args);

        public void LogError(string message, Exception exception, params object[] args) => Trace(TraceEventType.Error, message, exception, args);

        private static void Trace(TraceEventType tipo, string message, Exception exception, object[] args)
        {
            // Formats only when arguments are given, so a message holding braces but no arguments
            // is logged as it is; ("{0} itens", 3) gives "3 itens".
            var texto = args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);
            if (exception != null)
                texto = texto + Environment.NewLine + exception;

            // Flushed after each event, so listeners write it at once instead of holding it in a
            // buffer.
            Source.TraceEvent(tipo, 0, texto);
            Source.Flush();
        }
    }
}
