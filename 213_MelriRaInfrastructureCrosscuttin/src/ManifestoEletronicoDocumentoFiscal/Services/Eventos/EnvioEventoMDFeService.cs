/*
 * Sends an MDF-e event. EnviarXml signs the event, validates its specific payload, then runs the
 * shared send in the base class. The base class then calls ProcessarRetorno. A status of 135
 * writes an event-plus-response file, cancellation events (type 110111) through the
 * cancelled-MDF-e writer and all other types as authorized. Any other status writes an error file
 * holding "cStat - xMotivo.".
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Classes.Eventos;
    using Util.Configuracoes;
    using Util;
    using Enums;
    using Services.Validacoes;

    public class EnvioEventoMDFeService : EventoBaseServiceMDFe<EventoMDFe, RetEventoMDFe>
    {
        public EnvioEventoMDFeService(Configuracao configuracao, EventoMDFe eventoMDFe, ServicoMDFe servicoMDFe)
            : base(configuracao, eventoMDFe, servicoMDFe)
        { }

        public override void EnviarXml()
        {
            // Signing must come first, because the Signature set on Envio becomes part of the XML
            // that the base EnviarXml serializes and sends.
            AssinaturaEvento();
            ValidarEvento();
            base.EnviarXml();
        }

        private void AssinaturaEvento()
        {
            var assinatura = AssinaturaDigital.Assinar(Envio, Envio.InfEvento.stringId, Configuracao.CertificadoDigital);
            Envio.Signature = assinatura;
        }

        private void ValidarEvento()
        {
            Envio.InfEvento.DetEvento.EventoContainer.ToDo<EvCancMDFe>(evCancMDFe => new ValidadorMDFe<EvCancMDFe>(evCancMDFe).ValidarXml());
            Envio.InfEvento.DetEvento.EventoContainer.ToDo<EvEncMDFe>(evEncMDFe => new ValidadorMDFe<EvEncMDFe>(evEncMDFe).ValidarXml());
            Envio.InfEvento.DetEvento.EventoContainer.ToDo<EvIncCondutorMDFe>(evIncCondutorMDFe => new ValidadorMDFe<EvIncCondutorMDFe>(evIncCondutorMDFe).ValidarXml());
            Envio.InfEvento.DetEvento.EventoContainer.ToDo<EvPagtoOperMDFe>(evPagtoOperMdFe => new ValidadorMDFe<EvPagtoOperMDFe>(evPagtoOperMdFe).ValidarXml());
        }

        protected override void ProcessarRetorno()
        {
            int cStat = Retorno.InfEvento.cStat;
            // Only 135 counts as success here; every other code, including other accepted ones,
            // goes to the error file.
            if (cStat == 135)
            {
                ProcessarRetornoDoEvento();
                return;
            }

            // The error file is named from the sent event type and the key on the request, not the
            // key in the response.
            GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivo(Envio.InfEvento.tpEvento, Envio.InfEvento.chMDFe), $"{Retorno.InfEvento.cStat} - " + $"{Retorno.InfEvento.xMotivo}.");
        }

        private void ProcessarRetornoDoEvento()
        {
            // The request and the response are bundled so the saved file holds both.
            var procEvento = new ProcEventoMDFe
            {
                evento = Envio,
                retEvento = Retorno
            };

            string nomeArquivo = Retorno.ObterNomeDoArquivo(Envio.InfEvento.tpEvento, Retorno.InfEvento.chMDFe);
            switch (Envio.InfEvento.tpEvento)
            {
                // Type 110111 is saved with GerarArquivoMDFeCancelado, which also receives the
                // MDF-e key. Every other event type is stored as authorized under the extracted
                // key.
                case 110111:
                    GeradorArquivos.GerarArquivoMDFeCancelado(Retorno.InfEvento.chMDFe, nomeArquivo, procEvento, Configuracao.TipoDocumento);
                    break;

                default:
                    GeradorArquivos.GerarArquivoAutorizado(nomeArquivo, procEvento, Configuracao.TipoDocumento, Retorno.InfEvento.chMDFe.ExtrairChaveDfe());
                    break;
            }
        }
    }
}
