/*
 * Stores one history entry of a recipient manifestation: a protocol number, a user, a timestamp, a
 * situation, a note and an XML file. Values are set once through the constructor and then exposed
 * read-only, because the setters are protected.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte
{
    public class HistoricoManifestacaoDestinatarioCte
    {
        public virtual string NumeroProtocolo { get; protected set; }
        public virtual string Usuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual SituacaoManifestacaoDestinatarioCte Situacao { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual string ArquivoXmlNFe { get; protected set; }

        public HistoricoManifestacaoDestinatarioCte(string numeroProtocolo, string usuario, DateTime dataHora, SituacaoManifestacaoDestinatarioCte situacao, string observacao, string arquivoXmlNFe)
        {
            NumeroProtocolo = numeroProtocolo;
            Usuario = usuario;
            DataHora = dataHora;
            Situacao = situacao;
            Observacao = observacao;
            ArquivoXmlNFe = arquivoXmlNFe;
        }

        /// <summary>
        /// Leaves every property at its default: null strings, DateTime.MinValue and the enum's
        /// zero value. Only this class or a subclass can fill them afterwards.
        /// </summary>
        public HistoricoManifestacaoDestinatarioCte()
        {
        }
    }
}
