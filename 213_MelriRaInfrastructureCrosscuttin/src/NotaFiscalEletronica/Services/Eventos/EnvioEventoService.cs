/*
 * Signs an event, such as a cancellation or a correction, sends it through the base service, and
 * stores the reply as files. A reply accepted at both levels is joined with the sent event and
 * written to a folder chosen by the event type. Other outcomes write an error file and do not
 * throw. Only a failure while processing raises an exception.
 */
using System;
using System.Globalization;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
    using File = System.IO.File;

    public class EnvioEventoService : EventoBaseService<EnvEvento, RetEnvEvento>
    {
        /// <summary>
        /// The service, and so the endpoint and method name, comes from the event itself through
        /// ObterTipoServico.
        /// </summary>
        public EnvioEventoService(ConfiguracaoNfe configuracao, EnvEvento envEvento) : base(configuracao, envEvento, envEvento.ObterTipoServico())
        {
        }

        /// <summary>
        /// Signing has to come before base.EnviarXml, because the base method validates and
        /// serializes Envio. A signature set afterwards would not be sent.
        /// </summary>
        public override void EnviarXml()
        {
            AssinaturaEvento();
            base.EnviarXml();
        }

        private void AssinaturaEvento()
        {
            // The signature covers the element whose Id is infEvento.stringId, and it is stored on
            // evento.
            var signature = AssinaturaDigital.Assinar(Envio, Envio.evento.infEvento.stringId, Configuracao.CertificadoDigital);

            Envio.evento.Signature = signature;
        }

        protected override void ProcessarRetorno(string arquivoXml)
        {
            try
            {
                Retorno = HelperXml.StringXmlToObject<RetEnvEvento>(arquivoXml);

                // The batch status has to be 128 or 135, and then the event's own status has to be
                // 135 or 573, before anything is stored as processed. For example, batch 128 with
                // event 573 is saved, while batch 128 with event 494 only writes an error file.
                switch (Retorno.cStat)
                {
                    case 128:
                    case 135:
                        if (Retorno.retEvento.infEvento.cStat == 135 || Retorno.retEvento.infEvento.cStat == 573)
                        {
                            ProcessarRetornoDoEvento();
                        }
                        else
                        {
                            GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.evento.infEvento.tpEvento, Envio.evento.infEvento.chNFe, Envio.evento.infEvento.nSeqEvento),
                                string.Format("{0} - ", Retorno.retEvento.infEvento.cStat.ToString(CultureInfo.InvariantCulture)) + string.Format("{0}.", Retorno.retEvento.infEvento.xMotivo));
                        }
                        break;
                    default:

                        // When the event result is missing, the batch-level status and reason go
                        // into the error file instead.
                        if (HelperObject.IsNotNull(Retorno.retEvento))
                        {
                            GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.evento.infEvento.tpEvento, Envio.evento.infEvento.chNFe, Envio.evento.infEvento.nSeqEvento),
                                string.Format("{0} - ", Retorno.retEvento.infEvento.cStat.ToString(CultureInfo.InvariantCulture)) + string.Format("{0}.", Retorno.retEvento.infEvento.xMotivo));
                        }
                        else
                        {
                            GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.evento.infEvento.tpEvento, Envio.evento.infEvento.chNFe, Envio.evento.infEvento.nSeqEvento),
                                string.Format("{0} - ", Retorno.cStat.ToString(CultureInfo.InvariantCulture)) + string.Format("{0}.", Retorno.xMotivo));

                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // The raw reply is appended to a file named with a timestamp under C:\, so that it
                // can be inspected, before the exception is wrapped.
                File.AppendAllText($"C:\\{DateTime.Now:ddMMyyyyHHmmss}_erro.txt", arquivoXml);

                // The null-conditional chain lets the message be built even if the event or its
                // description is missing.
                throw new Exception($"Falha ao processar retorno do evento. {Envio?.evento?.infEvento?.detEvento?.descEvento}", e);
            }
        }

        /// <summary>
        /// Pairs the sent event with the returned result as a ProcEventoNFe, and writes it to the
        /// place that fits its event type.
        /// </summary>
        private void ProcessarRetornoDoEvento()
        {
            var procEventoNfe = new ProcEventoNFe
            {
                evento = Envio.evento,
                retEvento = Retorno.retEvento
            };

            // Here the file name uses the key and sequence from the reply, while the error paths
            // above use the ones from the sent event.
            var nomeArquivo = Retorno.ObterNomeDoArquivo(Envio.evento.infEvento.tpEvento, Retorno.retEvento.infEvento.chNFe, Retorno.retEvento.infEvento.nSeqEvento);
            // Types 110111 and 110112 go to the cancelled writer, which also receives the key.
            // Types 110750 and 110751 go to the Econf writer. All others go to the authorized
            // writer.
            switch (Envio.evento.infEvento.tpEvento)
            {
                case 110111:
                case 110112:
                    GeradorArquivos.GerarArquivoCancelado(Retorno.retEvento.infEvento.chNFe, nomeArquivo, procEventoNfe, Configuracao.TipoDocumento);
                    break;
                case 110750:
                case 110751:
                    GeradorArquivos.GerarArquivoEconf(nomeArquivo, procEventoNfe, Configuracao.TipoDocumento);
                    break;
                default:
                    GeradorArquivos.GerarArquivoAutorizado(nomeArquivo, procEventoNfe, Configuracao.TipoDocumento, Retorno.retEvento.infEvento.chNFe);
                    break;
            }
        }
    }
}
