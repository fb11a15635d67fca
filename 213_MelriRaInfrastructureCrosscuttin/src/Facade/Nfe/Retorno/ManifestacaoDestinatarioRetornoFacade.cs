/*
 * Holds the reply to a recipient manifestation event: event type, status code, reason, event time
 * and protocol number. These are set in the constructor and stay read-only outside subclasses.
 * EventoAutorizado derives its answer from the status code.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class ManifestacaoDestinatarioRetornoFacade : IManifestacaoDestinatarioRetornoFacade
    {
        public ManifestacaoDestinatarioRetornoFacade(
            string tipoEvento,
            int codigoStatus,
            string descricaoMotivo,
            DateTime dataHoraEvento,
            string numeroProtocolo)
        {
            TipoEvento = tipoEvento;
            CodigoStatus = codigoStatus;
            DescricaoMotivo = descricaoMotivo;
            DataHoraEvento = dataHoraEvento;
            NumeroProtocolo = numeroProtocolo;
        }

        public string TipoEvento { get; protected set; }

        public int CodigoStatus { get; protected set; }

        public string DescricaoMotivo { get; protected set; }

        public DateTime DataHoraEvento { get; protected set; }

        public string NumeroProtocolo { get; protected set; }

        /// <summary>
        /// Recomputed from CodigoStatus on every read: only exactly 135 gives true, so 136 or 0
        /// gives false.
        /// </summary>
        public bool EventoAutorizado => CodigoStatus.Equals(135);
    }
}
