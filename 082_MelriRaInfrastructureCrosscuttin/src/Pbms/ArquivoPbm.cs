/*
 * Writes a request file for a PBM exchange into a send directory, then polls a response directory
 * for the reply and turns it into a typed result. Subclasses supply Funcao and the request lines
 * through ObterArquivo. Callers chain Criar, ComNumeroSequencial, ComDiretorioEnvio and
 * ComDiretorioResposta, then Enviar. Enviar writes a file named after the concrete type and waits
 * for a file of the same name in the response directory whose first four characters equal the
 * sequence number. That reply is deleted once read and wrapped in TRetorno, which also gets a
 * reference back to the request. Both request and reply are copied to a LOG_PBM folder at the
 * drive root, but only when that folder exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    /// <summary>
    /// The self-referencing constraint on T lets the fluent setters return the concrete type, so
    /// subclass setters can follow base ones in the same chain.
    /// </summary>
    public abstract class ArquivoPbm<T, TRetorno> : IArquivoPbm
        where T : ArquivoPbm<T, TRetorno>, new()
        where TRetorno : RetornoArquivoPbm, new()
    {
        public abstract string Funcao { get; }

        protected abstract IEnumerable<string> ObterArquivo();

        public string DiretorioEnvio { get; protected set; }

        public string DiretorioResposta { get; protected set; }

        public string NumeroSequencial { get; protected set; }

        public static T Criar() { return new T(); }

        public T ComNumeroSequencial(int numeroSequencial)
        {
            // Formats the number to at least four digits, so 7 becomes "0007". ValidarArquivo
            // compares this with the first four characters of the reply, so only values from 0 to
            // 9999 can ever match.
            NumeroSequencial = numeroSequencial.ToString("0000");
            return (T)this;
        }

        public T ComDiretorioEnvio(string diretorioEnvio)
        {
            DiretorioEnvio = diretorioEnvio;
            return (T)this;
        }

        public T ComDiretorioResposta(string diretorioResposta)
        {
            DiretorioResposta = diretorioResposta;
            return (T)this;
        }

        /// <summary>
        /// Blocks the calling thread until a valid reply is read, or until the default 60 second
        /// timeout throws.
        /// </summary>
        public TRetorno Enviar()
        {
            EnviarArquivo();
            return ObterRetorno();
        }

        /// <summary>
        /// Waits for, accepts and deletes the reply file under the same 60 second limit, but never
        /// parses it.
        /// </summary>
        public void EnviarSemRetorno() 
        {
            EnviarArquivo();
            LerRetorno(ObterNomeArquivo(), 60);
        }

        public void EnviarArquivo()
        {
            var arquivo = ObterArquivo();
            var nomeArquivo = ObterNomeArquivo();

            // WriteAllLines overwrites an earlier request file with the same name.
            System.IO.File.WriteAllLines(Path.Combine(DiretorioEnvio, nomeArquivo), arquivo);
            GerarLog(arquivo, nomeArquivo);
        }

        /// <summary>
        /// The request and the reply share this name, so LerRetorno looks for a reply file named
        /// exactly like the concrete class unless this is overridden.
        /// </summary>
        public virtual string ObterNomeArquivo() { return typeof(T).Name; }

        public virtual TRetorno ObterRetorno(int timeoutSegundos = 60)
        {
            return ProcessarRetorno(LerRetorno(ObterNomeArquivo(), timeoutSegundos));
        }

        /// <summary>
        /// Scans the directory, then sleeps 500 ms between scans. A file is accepted only if its
        /// name equals the expected name exactly, it can be opened and ValidarArquivo accepts it.
        /// The timeout is checked after each failed scan, so 60 seconds ends once more than 60000
        /// ms have elapsed.
        /// </summary>
        protected IEnumerable<string> LerRetorno(string nomeArquivoRetorno, int timeoutSegundos)
        {
            var nomeArquivo = string.Empty;

            var achouArquivo = false;
            var timeoutMilisegundos = timeoutSegundos * 1000;
            IEnumerable<string> retorno = new string[0];

            var timer = new Stopwatch();
            timer.Start();

            while (!achouArquivo)
            {
                // The directory is read again on each pass so that newly arrived files are seen.
                var diretorio = new DirectoryInfo(DiretorioResposta);
                foreach (var fileInfo in diretorio.GetFiles())
                {
                    if (!fileInfo.Name.Equals(nomeArquivoRetorno))
                        continue;

                    // A file still held open by the writer fails to read and is retried on the
                    // next pass.
                    if (VerificarArquivoEmUso(fileInfo.FullName))
                        continue;

                    nomeArquivo = fileInfo.FullName;
                    // The reply is decoded with Encoding.Default, the platform's default encoding.
                    retorno = System.IO.File.ReadAllLines(nomeArquivo, System.Text.Encoding.Default);

                    // A reply carrying another sequence number is left in place and skipped. An
                    // empty file makes First throw InvalidOperationException, and a first line
                    // shorter than four characters makes Substring throw; both escape this method.
                    if (!ValidarArquivo(retorno))
                        continue;

                    achouArquivo = true;
                }

                if (!achouArquivo)
                {
                    if (timer.ElapsedMilliseconds > timeoutMilisegundos)
                        throw new Exception(string.Format("Não foi possivel ler o retorno '{0}' !", nomeArquivoRetorno));

                    Thread.Sleep(500);
                }
            }

            // Only the accepted reply is deleted, so a later call cannot read it again.
            System.IO.File.Delete(Path.Combine(DiretorioResposta, nomeArquivo));

            return retorno;
        }

        /// <summary>
        /// With NumeroSequencial "0007", a reply whose first line begins "0007" is accepted.
        /// </summary>
        public virtual bool ValidarArquivo(IEnumerable<string> retorno) { return retorno.First().Substring(0, 4).Equals(NumeroSequencial); }

        /// <summary>
        /// Any read failure, not only a sharing conflict, is treated as the file being in use.
        /// </summary>
        private bool VerificarArquivoEmUso(string arquivo)
        {
            try { System.IO.File.ReadAllLines(arquivo); return false; }
            catch (Exception) { return true; }
        }

        /// <summary>
        /// ComArquivo runs before ComLinhas, so an override of ComLinhas can already read Arquivo.
        /// The reply is logged under the TRetorno type name.
        /// </summary>
        protected virtual TRetorno ProcessarRetorno(IEnumerable<string> retorno)
        {
            var retornoArquivo = new TRetorno();
            retornoArquivo.ComArquivo(this);
            retornoArquivo.ComLinhas(retorno);

            GerarLog(retorno, typeof(TRetorno).Name);

            return retornoArquivo;
        }

        protected void GerarLog(IEnumerable<string> arquivo, string nomeArquivo)
        {
            // The system folder ends in a separator so that its root is found also where it is empty
            // (Mono on Linux), where the root is "/".
            var caminhoLog = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar), "LOG_PBM");

            // Logging only happens when the LOG_PBM folder has already been created.
            if (!Directory.Exists(caminhoLog))
                return;

            // The file name is followed by the time as ddMMyyyy_HHmmss, so two logs with the same
            // name in the same second overwrite each other.
            nomeArquivo = nomeArquivo + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss");
            System.IO.File.WriteAllLines(Path.Combine(caminhoLog, nomeArquivo), arquivo);
        }
    }
}
