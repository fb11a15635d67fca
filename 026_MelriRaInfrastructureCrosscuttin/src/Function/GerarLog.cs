using System;
using System.IO;

namespace MelriRa.Infrastructure.Crosscutting.Function
{
    /// <summary>
    /// The program's day log: each line goes, with its time, to Logs/Log_yyyyMMdd.txt beside the
    /// program. A log that cannot be written never stops the caller.
    /// </summary>
    public class GerarLog
    {
        private static readonly object Trava = new object();

        public string Diretorio { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        /// <summary>
        /// Today's log file.
        /// </summary>
        public string ArquivoLog => Path.Combine(Diretorio, $"Log_{DateTime.Now:yyyyMMdd}.txt");

        public void GravarLog(string mensagem)
        {
            try
            {
                lock (Trava)
                {
                    Directory.CreateDirectory(Diretorio);
                    System.IO.File.AppendAllText(ArquivoLog,
                        $"{DateTime.Now:HH:mm:ss.fff} {mensagem}{Environment.NewLine}");
                }
            }
            catch
            {
                // the log is not worth a failure of what it records
            }
        }
    }
}
