/*
 * Holds the reply to an event submission: status, reason, environment, access key, protocol,
 * receipt time and the last request and response XML texts. Everything is get-only and set by the
 * constructor, which also supplies a receipt time when none is given.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class RetornoEnvioEventoFacade : IRetornoEnvioEventoFacade
    {
        public RetornoEnvioEventoFacade(int codigoStatus, string motivo, int tipoAmbiente,
            string chaveAcesso, string protocolo, DateTime? dataHoraRecibo, string ultimoArquivoXmlEnvio,
            string ultimoArquivoXmlRetorno)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            TipoAmbiente = tipoAmbiente;
            ChaveAcesso = chaveAcesso;
            Protocolo = protocolo;
            // A missing receipt time is replaced with DateTime.Now, local time, taken at
            // construction. As a result DataHoraRecibo is never empty, but the substitute records
            // when this object was built, not a time from the reply.
            DataHoraRecibo = (dataHoraRecibo.HasValue) ? dataHoraRecibo.Value : DateTime.Now;
            UltimoArquivoXmlEnvio = ultimoArquivoXmlEnvio;
            UltimoArquivoXmlRetorno = ultimoArquivoXmlRetorno;
        }

        public int CodigoStatus { get; }

        public string Motivo { get; }

        public DateTime DataHoraRecibo { get; }

        public string ChaveAcesso { get; }

        public string Protocolo { get; }

        public int TipoAmbiente { get; }

        public string UltimoArquivoXmlEnvio { get; }

        public string UltimoArquivoXmlRetorno { get; }
    }
}
