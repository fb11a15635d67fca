/*
 * Exchanges requests and replies with the fiscal integrator through files. A request is built as
 * an IntegradorEnvio and written out by the inherited file generator. The reply is then polled
 * from the response folder and matched by the cash-register number stored in its identifier. The
 * constructor records the folders and creates VfpeOffline and Temp beside the running executable.
 * Each Com* method changes a field on the current object and returns a fresh instance from Build,
 * so callers must keep the returned object.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    using File = System.IO.File;

    public class IntegradorBase : IntegradorFiscalGerarArquivo
    {
        protected readonly string DiretorioOffline;

        protected int NumeroCaixa;
        protected string DiretorioResposta;
        protected string DiretorioTemp;
        protected string DiretorioLog;
        protected string ChaveAcessoValidador;

        /// <summary>
        /// Subclasses override this so the Com* chain yields their own type; the new instance
        /// reruns the public constructor, which recreates the folders.
        /// </summary>
        protected virtual IntegradorBase Build() => new IntegradorBase(NumeroCaixa, DiretorioRequisicao, DiretorioResposta, ChaveAcessoValidador);

        /// <summary>
        /// Leaves every field at its default, including the offline and temp folders; only a later
        /// Build produces a fully set instance.
        /// </summary>
        protected IntegradorBase()
        { }

        public IntegradorBase(int numeroCaixa, string diretorioRequisicao, string diretorioResposta, string chaveAcessoValidador)
        {
            NumeroCaixa = numeroCaixa;
            DiretorioRequisicao = diretorioRequisicao;
            DiretorioResposta = diretorioResposta;
            ChaveAcessoValidador = chaveAcessoValidador;

            // The folders are placed under the executable's own folder rather than the current
            // directory, so they stay the same however the process was started.
            var diretorioProjeto = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            DiretorioOffline = Path.Combine(diretorioProjeto, "VfpeOffline");
            DiretorioTemp = Path.Combine(diretorioProjeto, "Temp");
            CriarPasta(DiretorioOffline);
            CriarPasta(DiretorioTemp);
        }

        /// <summary>
        /// Mutates this object as well as returning a new one built from its current values; for
        /// example, ComNumeroCaixa(3) leaves both the old and the new object on register 3.
        /// </summary>
        public IntegradorBase ComNumeroCaixa(int numeroCaixa)
        {
            NumeroCaixa = numeroCaixa;
            return Build();
        }

        public IntegradorBase ComDiretorioRequisicao(string diretorioRequisicao)
        {
            DiretorioRequisicao = diretorioRequisicao;
            return Build();
        }

        public IntegradorBase ComDiretorioResposta(string diretorioResposta)
        {
            DiretorioResposta = diretorioResposta;
            return Build();
        }

        public IntegradorBase ComChaveAcessoValidador(string chaveAcessoValidador)
        {
            ChaveAcessoValidador = chaveAcessoValidador;
            return Build();
        }

        protected IntegradorEnvio CriarIntegradorEnvio(int numeroCaixa, Componente componente, Metodo metodo, Construtor construtor, params Parametro[] parametros)
        {
            var integradorEnvio = new IntegradorEnvio();
            integradorEnvio.SetarIdentificador(numeroCaixa);
            integradorEnvio.SetarComponente(componente);
            integradorEnvio.SetarMetodo(metodo);
            integradorEnvio.SetarConstrutor(construtor);
            integradorEnvio.AdicionarParametros(parametros);

            return integradorEnvio;
        }

        protected void RemoverArquivosOciosos(int numeroCaixa)
        {
            var diretorioResposta = new DirectoryInfo(DiretorioResposta);
            var arquivosRetorno = diretorioResposta.GetFiles("*.xml");
            
            foreach (var arquivoRetorno in arquivosRetorno)
            {
                var acesso = Path.Combine(DiretorioResposta, arquivoRetorno.Name);

                while (HelperXml.VerificarArquivoEmUso(acesso)) ;

                // The loop above busy-spins until the file is released. A null result, a missing
                // identifier, or an identifier for another register makes the file stay in place.
                var leitura = (IntegradorLeitura) HelperXml.Ler(acesso, typeof(IntegradorLeitura));

                if (leitura?.Identificador?.Valor != numeroCaixa)
                {
                    continue;
                }

                // Only replies tagged with this register are deleted, so other registers sharing
                // the folder keep their own replies.
                File.Delete(Path.Combine(DiretorioResposta, arquivoRetorno.Name));
            }
        }

        /// <summary>
        /// Polls the response folder every 500 ms after an initial 100 ms pause and throws once
        /// more than 60000 ms have passed. When the folder holds no XML at all, it also throws if
        /// no process named Integrador is running. If several files match, the last one enumerated
        /// is taken.
        /// </summary>
        protected T LerRetorno<T>(int numeroCaixa) where T : class
        {
            System.Threading.Thread.Sleep(100);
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

                    var leitura = (IntegradorLeitura)HelperXml.Ler(acesso, typeof(IntegradorLeitura));
                    if (leitura?.Identificador?.Valor != numeroCaixa)
                    {
                        continue;
                    }

                    nomeArquivo = arquivoRetorno.Name;
                    retorno = true;
                }

                if (retorno)
                    continue;

                if (stopwatch.ElapsedMilliseconds > 60000)
                    throw new Exception("Não foi possivel ler o retorno do integrador fiscal!");

                System.Threading.Thread.Sleep(500);
            }

            // The matched file is read a second time, this time deserialized as the caller's type
            // T.
            var resposta = (T)HelperXml.Ler(Path.Combine(DiretorioResposta, nomeArquivo), typeof(T));

            // A copy is kept only when an Mfe\Log folder already exists beside the executable; the
            // reply is then deleted so a later call cannot read it again.
            if (Directory.Exists(Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Mfe", "Log")))
            {
                var logMfe = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Mfe", "Log");
                File.Copy(Path.Combine(DiretorioResposta, nomeArquivo), Path.Combine(logMfe, nomeArquivo));
            }

            File.Delete(Path.Combine(DiretorioResposta, nomeArquivo));

            return resposta;
        }

        protected void VerificarIntegradorFiscalAtivo()
        {
            // Looks processes up by the exact name Integrador; any count above zero passes.
            if (Process.GetProcessesByName("Integrador").Length == 0)
                throw new Exception("Integrador fiscal não está disponível, verifique!");
        }

        private void CriarPasta(string pasta)
        {
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);
        }
    }
}
