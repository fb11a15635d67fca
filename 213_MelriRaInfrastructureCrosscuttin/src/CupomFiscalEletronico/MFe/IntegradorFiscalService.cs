/*
 * Serialises file exchanges with the fiscal integrator through one background worker.
 * EnviarArquivo only queues the file and its two callbacks. The worker loop dequeues one item at a
 * time, moves the file into the request folder, waits for any XML in the response folder and hands
 * its bytes to the success callback. Any failure in that exchange goes to the error callback
 * instead of ending the loop. Replies are not matched to requests by content, so handling one item
 * at a time is what pairs each reply with its request.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    using File = System.IO.File;

    public class IntegradorFiscalService : IDisposable
    {
        private readonly ConcurrentQueue<ArquivoEnvio> _arquivosEnvio;
        private readonly BackgroundWorker _bwArquivosEnvio;

        /// <summary>
        /// Static, so it is computed once per process from the executable's folder.
        /// </summary>
        private static readonly string _diretorioLog = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Mfe", "Log");
        private readonly string _diretorioLogRequisicao = Path.Combine(_diretorioLog, "Requisicao");
        private readonly string _diretorioLogResposta = Path.Combine(_diretorioLog, "Resposta");

        public IntegradorFiscalService(string diretorioRequisicao, string diretorioResposta)
        {
            DiretorioRequisicao = diretorioRequisicao;
            DiretorioResposta = diretorioResposta;
            CriarPastasLog();

            _arquivosEnvio = new ConcurrentQueue<ArquivoEnvio>();

            // The worker starts at construction, so the instance begins polling the queue
            // immediately.
            _bwArquivosEnvio = new BackgroundWorker { WorkerSupportsCancellation = true };
            _bwArquivosEnvio.DoWork += BWArquivosEnvioOnDoWork;
            _bwArquivosEnvio.RunWorkerAsync();
        }

        public string DiretorioRequisicao { get; }

        public string DiretorioResposta { get; }

        private void CriarPastasLog()
        {
            // The subfolders are created only when the log folder already exists; otherwise no
            // request or reply copies are kept.
            if (!Directory.Exists(_diretorioLog))
                return;

            Directory.CreateDirectory(_diretorioLogRequisicao);
            Directory.CreateDirectory(_diretorioLogResposta);
        }

        private void BWArquivosEnvioOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            while (true)
            {
                // The 20 ms pause on each pass keeps the loop from spinning flat out on an empty
                // queue.
                Thread.Sleep(20);

                // The loop ends only when the current thread's dispatcher reports that shutdown
                // has started or finished.
                if (Dispatcher.CurrentDispatcher.HasShutdownStarted || Dispatcher.CurrentDispatcher.HasShutdownFinished)
                    return;

                // On an empty queue, TryDequeue leaves the default struct, whose null Arquivo
                // makes Valido false, so the pass is skipped.
                _arquivosEnvio.TryDequeue(out var arquivoEnvio);
                try
                {
                    if (!arquivoEnvio.Valido)
                    {
                        continue;
                    }

                    // The current ticks value prefixes both log copies, which ties a logged
                    // request to its logged reply.
                    var identificadorArquivo = DateTime.Now.Ticks.ToString();
                    GerarArquivoDiretorioRequisicao(arquivoEnvio.Arquivo, identificadorArquivo);
                    var arquivoRetorno = LerArquivoDiretorioResposta(identificadorArquivo);

                    arquivoEnvio.Callback.Invoke(arquivoRetorno);
                }
                catch (Exception ex)
                {
                    arquivoEnvio.Exception.Invoke(ex);
                }
            }
        }

        private void GerarArquivoDiretorioRequisicao(string arquivo, string identificadorArquivo)
        {
            if (Directory.Exists(_diretorioLog))
                File.Copy(arquivo, Path.Combine(_diretorioLogRequisicao , identificadorArquivo + "_" + Path.GetFileName(arquivo)));

            var arquivoRequisicao = Path.Combine(DiretorioRequisicao, Path.GetFileName(arquivo));
            // The file is moved, not copied, so it leaves its source folder; File.Move throws if a
            // file of the same name is still in the request folder.
            File.Move(arquivo, arquivoRequisicao);
        }

        /// <summary>
        /// Takes whichever XML is enumerated last, without reading its content. Timing matches the
        /// base class: a 100 ms initial pause, 500 ms polls and a 60000 ms limit.
        /// </summary>
        private byte[] LerArquivoDiretorioResposta(string identificadorArquivo)
        {
            Thread.Sleep(100);
            var nomeArquivo = string.Empty;
            var retorno = false;

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            while (!retorno)
            {
                var diretorioResposta = new DirectoryInfo(DiretorioResposta);
                var arquivosRetorno = diretorioResposta.GetFiles("*.xml");

                if (!arquivosRetorno.Any())
                    VerificarIntegradorFiscalAtivo();

                foreach (var arquivoRetorno in arquivosRetorno)
                {
                    var acesso = Path.Combine(DiretorioResposta, arquivoRetorno.Name);

                    while (HelperXml.VerificarArquivoEmUso(acesso)) ;

                    nomeArquivo = arquivoRetorno.FullName;
                    retorno = true;
                }

                if (retorno)
                    continue;

                if (stopwatch.ElapsedMilliseconds > 60000)
                    throw new Exception("Não foi possivel ler o retorno do integrador fiscal!");

                Thread.Sleep(500);
            }

            // The bytes are read before the file is moved to the log or deleted, so the result
            // does not depend on the file staying on disk.
            var conteudoRetorno = File.ReadAllBytes(nomeArquivo);
            if (Directory.Exists(_diretorioLog))
                File.Move(nomeArquivo, Path.Combine(_diretorioLogResposta, identificadorArquivo + "_" + Path.GetFileName(nomeArquivo)));
            else
                File.Delete(nomeArquivo);

            return conteudoRetorno;
        }

        private void VerificarIntegradorFiscalAtivo()
        {
            if (Process.GetProcessesByName("Integrador").Length == 0)
                throw new Exception("Integrador fiscal não está disponível, verifique!");
        }

        /// <summary>
        /// Returns at once; the result arrives later, on the worker thread, through callback or
        /// exception.
        /// </summary>
        public void EnviarArquivo(string arquivo, Action<byte[]> callback, Action<Exception> exception)
        {
            _arquivosEnvio.Enqueue(ArquivoEnvio.Criar(arquivo, callback, exception));
        }

        public void Dispose()
        {
            _bwArquivosEnvio.DoWork -= BWArquivosEnvioOnDoWork;
            _bwArquivosEnvio?.Dispose();
        }

        /// <summary>
        /// Queue item with getter-only properties; a default instance, as produced by an empty
        /// dequeue, counts as invalid.
        /// </summary>
        internal struct ArquivoEnvio
        {
            private ArquivoEnvio(string arquivo, Action<byte[]> callback, Action<Exception> exception)
            {
                Arquivo = arquivo;
                Callback = callback;
                Exception = exception;
            }

            public string Arquivo { get; }

            public Action<byte[]> Callback { get; }

            public Action<Exception> Exception { get; }

            public bool Valido => !string.IsNullOrEmpty(Arquivo);

            public static ArquivoEnvio Criar(string arquivo, Action<byte[]> callback, Action<Exception> exception)
            {
                return new ArquivoEnvio(arquivo, callback, exception);
            }
        }
    }
}
