using System;
using System.IO;
using System.Web.Script.Serialization;

namespace TalriBex.Framework.Errors
{
    /// <summary>
    /// Log of the source records that a conversion skipped or failed on.
    /// </summary>
    public static partial class ErrorInfo
    {
        private static readonly object Trava = new object();

        /// <summary>
        /// Appends the failure and the record to Log{tipo}.txt in the current directory, beside the
        /// relations that the converter saves there.
        /// </summary>
        public static void AdicionarLog(string tipo, string mensagem, object objeto)
        {
            string registro;
            try
            {
                registro = new JavaScriptSerializer().Serialize(objeto);
            }
            catch (Exception)
            {
                registro = objeto?.GetType().FullName;
            }

            lock (Trava)
                File.AppendAllText(Path.Combine(Directory.GetCurrentDirectory(), $"Log{tipo}.txt"), $"{DateTime.Now:s} {mensagem}{Environment.NewLine}{registro}{Environment.NewLine}");
        }

        public static void AdicionarLog<T>(string tipo, string mensagem, T objeto) => AdicionarLog(tipo, mensagem, (object) objeto);

        /// <summary>
        /// Records a source record whose conversion failed, in the log of its type, before the
        /// caller rethrows the failure with the record's id.
        /// </summary>
        public static void GerarLog(object objeto)
            => AdicionarLog(objeto?.GetType().Name ?? nameof(Object), "Falha ao converter o registro", objeto);
    }
}
