/*
 * Client actor that forwards one product lookup to a remote server actor and shuts down the whole
 * actor system on the first outcome. That outcome is a barcode-not-found reply, a medication
 * reply, or five seconds of silence. A medication reply's text is written to a file in a fixed
 * subfolder of a directory found through RegistroWindowsService.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using NLog;
using System;
using System.IO;
using System.Linq;

namespace ConsultaProdutoPbm
{
    public class ConsultaProdutoPbmClientActor : ReceiveActor
    {
        public ConsultaProdutoPbmClientActor(ConfiguracaoClient configuracaoClient, Logger logger)
        {
            // The server path is built from the configured IP, with fixed port 12222 and the
            // server actor's name.
            var addressServer = new AkkaServerAddress("MelriRaAkka", configuracaoClient.Ip, 12222, "ConsultaProdutoPbmServerActor").ToString();

            var server = Context.ActorSelection(addressServer);

            Receive<PesquisarProdutoVidaLinkRequest>(request =>
            {
                // If no message reaches this actor within five seconds, Akka delivers
                // ReceiveTimeout, which is handled below.
                SetReceiveTimeout(TimeSpan.FromSeconds(5));

                server.Tell(request);
            });

            Receive<CodigoBarrasNaoLocalizadoResponse>(response =>
            {
                logger.Error(response.Mensagem);

                Context.System.Terminate();
            });

            Receive<PesquisarMedicamentoResponse>(response =>
            {
                var diretorioSistema = this.ObterDiretorioSistema();
                var caminhoConsultaProdutoPbm = Path.Combine(diretorioSistema, "VidaLink");
                if (!Directory.Exists(caminhoConsultaProdutoPbm))
                {
                    Directory.CreateDirectory(caminhoConsultaProdutoPbm);
                }

                File.WriteAllText(Path.Combine(caminhoConsultaProdutoPbm, "ConsultaProdutoPbm.txt"), response.Retorno);


                Context.System.Terminate();
            });

            Receive<ReceiveTimeout>(timeOut =>
            {
                logger.Error("Timeout - Sem comunicação com servidor!");

                Context.System.Terminate();
            });
        }

        /// <summary>
        /// Returns an empty string when the read yields SuiteZenrizoNull. Otherwise it returns the
        /// directory of the first product with the matching description, or null if none matches. A
        /// null result makes Path.Combine throw in the response handler.
        /// </summary>
        private string ObterDiretorioSistema()
        {
            var diretorio = String.Empty;
            var registroWindowsService = new RegistroWindowsService();

            var suiteZenrizo = registroWindowsService.LerRegistro();
            if (suiteZenrizo is SuiteZenrizoNull)
            {
                return diretorio;
            }

            diretorio = suiteZenrizo?.Produtos?.FirstOrDefault(x => x.Descricao == "Sistema G6")?.Diretorio;

            return diretorio;
        }
    }
}
