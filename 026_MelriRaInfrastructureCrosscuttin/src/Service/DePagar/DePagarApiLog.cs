using System;
using System.IO;

namespace MelriRa.Infrastructure.Crosscutting.Service.DePagar
{
    /// <summary>
    /// The log of the exchanges with the payments platform: one dated line per message, errors
    /// marked, in Logs/DePagar/DePagar-yyyyMMdd.log beside the program.
    /// </summary>
    public static class DePagarApiLog
    {
        private static readonly object Trava = new object();

        public static string Pasta => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "DePagar");

        public static void Init()
        {
            Directory.CreateDirectory(Pasta);
        }

        public static void CriarLog(string mensagem, bool erro)
        {
            try
            {
                lock (Trava)
                {
                    Init();
                    var linha = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {(erro ? "[ERRO]" : "[INFO]")} {mensagem}{Environment.NewLine}";
                    System.IO.File.AppendAllText(Path.Combine(Pasta, $"DePagar-{DateTime.Now:yyyyMMdd}.log"), linha);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
