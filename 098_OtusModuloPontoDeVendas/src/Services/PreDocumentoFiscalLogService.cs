/*
 * Appends timestamped INFO or ERRO lines to a daily text log of pre-fiscal-document events under
 * `Log/PreDocumentoFiscal/yyyy/MM` beside the executable.
 */
using System;
using System.Diagnostics;
using System.IO;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class PreDocumentoFiscalLogService
    {
        private static string DiretorioExe
        {
            get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); }
        }
        private static string DiretorioLog
        {
            get { return Path.Combine(DiretorioExe, "Log", "PreDocumentoFiscal"); }
        }

        /// <summary>
        /// Each call appends one line such as `dd/MM/yyyy HH:mm - ERRO - &lt;mensagem&gt;` to that
        /// day's `dd_log.txt`. Exceptions are caught and discarded, so logging never interrupts the
        /// caller.
        /// </summary>
        public static void CriarLog(string mensagem, bool erro)
        {
            try
            {
                string diretorio = Path.Combine(DiretorioLog,
                                                DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("MM"));
                if (!Directory.Exists(diretorio))
                {
                    Directory.CreateDirectory(diretorio);
                }
                // Only the day goes in the file name, because the year and month are already in
                // the folder path.
                string dataHora = string.Format("{0:dd}_log.txt", DateTime.Now);

                string arquivo = Path.Combine(diretorio, dataHora);
                string data = string.Format("{0:dd/MM/yyyy HH:mm}", DateTime.Now);
                if (erro)
                    data += " - ERRO";
                else data += " - INFO";
                data += string.Format(" - {0}\r\n", mensagem);
                File.AppendAllText(arquivo, data);
            }
            catch (Exception)
            {
            }
        }
    }
}
