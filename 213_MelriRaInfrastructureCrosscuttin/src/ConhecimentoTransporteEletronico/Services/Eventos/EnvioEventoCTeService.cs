/*
 * Sends a CT-e event and files what comes back. EnviarXml signs the event, then lets the base
 * serialize, send and parse it. The base then calls ProcessarRetorno with the parsed reply in
 * Retorno. Status 135 saves the event together with its reply as an authorized file, named from
 * the event type and the access key. Any other status only writes "cStat - xMotivo." to an error
 * file.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos
{
    using Classes.Eventos;
    using Enums;
    using Helper;
    using Util;
    using Util.Configuracoes;

    /// <summary>
    /// Sends a signed event of a transport document; a registered event (135) is kept with its
    /// reply, any other answer goes to an error file.
    /// </summary>
    public class EnvioEventoCTeService : EventoBaseServiceCTe<EventoCTe, RetEventoCTe>
    {
        public EnvioEventoCTeService(Configuracao configuracao, EventoCTe eventoCTe, ServicoCTe servicoCTe)
            : base(configuracao, eventoCTe, servicoCTe)
        {
        }

        public override void EnviarXml()
        {
            // The signature has to be on Envio before base.EnviarXml runs, because the base
            // serializes the object itself; signing afterwards would leave it out of the XML that
            // is sent.
            Envio.Signature = AssinaturaDigital.Assinar(Envio, Envio.InfEvento.stringId, Configuracao.CertificadoDigital);
            base.EnviarXml();
        }

        protected override void ProcessarRetorno()
        {
            // No exception is thrown for a status other than 135, so the caller learns of the
            // rejection only from the error file or from ObterRetorno.
            if (Retorno.InfEvento.cStat != 135)
            {
                GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.InfEvento.tpEvento, Envio.InfEvento.chCTe),
                    $"{Retorno.InfEvento.cStat} - {Retorno.InfEvento.xMotivo}.");
                return;
            }

            var procEvento = new ProcEventoCTe { EventoCTe = Envio, RetEvento = Retorno };
            GeradorArquivos.GerarArquivoAutorizado(Retorno.ObterNomeDoArquivo(Envio.InfEvento.tpEvento, Retorno.InfEvento.chCTe),
                procEvento, Configuracao.TipoDocumento, Retorno.InfEvento.chCTe.ExtrairChaveDfe());
        }
    }
}
