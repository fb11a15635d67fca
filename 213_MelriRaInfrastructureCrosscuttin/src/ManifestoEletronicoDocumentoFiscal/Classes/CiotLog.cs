using System;
using System.IO;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    /// <summary>
    /// Log of the CIOT declarations sent to the transport agency and of its answers, one file
    /// per day in the Logs folder beside the program.
    /// </summary>
    public static class CiotLog
    {
        private static readonly object Trava = new object();

        public static string Diretorio { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        /// <summary>
        /// Makes sure the log folder exists before a declaration is logged.
        /// </summary>
        public static void Init()
        {
            Directory.CreateDirectory(Diretorio);
        }

        /// <summary>
        /// Adds the message to the day's file; with sobrescrever the file starts over with it.
        /// A failure to log never stops the declaration.
        /// </summary>
        public static void CriarLog(string mensagem, bool sobrescrever)
        {
            try
            {
                lock (Trava)
                {
                    var arquivo = Path.Combine(Diretorio, $"Ciot_{DateTime.Now:yyyyMMdd}.txt");
                    var linha = $"{DateTime.Now:HH:mm:ss.fff} {mensagem}{Environment.NewLine}";
                    if (sobrescrever)
                        System.IO.File.WriteAllText(arquivo, linha);
                    else
                        System.IO.File.AppendAllText(arquivo, linha);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
