using System;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario
{
    /// <summary>
    /// Record of one recipient acknowledgement sent about a received invoice; values are set only
    /// through the constructor or by derived types.
    /// </summary>
    public class HistoricoManifestacaoDestinatario
    {
        /// <summary>
        /// Numero protocolo da manifestação
        /// </summary>
        public virtual string NumeroProtocolo { get; protected set; }

        /// <summary>
        /// Usuario que efetuou a manifestação
        /// </summary>
        public virtual string Usuario { get; protected set; }

        /// <summary>
        /// Date and time of the acknowledgement; no time zone is applied here, it is stored as
        /// given.
        /// </summary>
        public virtual DateTime DataHora { get; protected set; }

        /// <summary>
        /// Situação em que se encontra a manifestação
        /// </summary>
        public virtual SituacaoManifestacaoDestinatario Situacao { get; protected set; }

        /// <summary>
        /// Observações da manifestação
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Arquivo XML da NFe
        /// </summary>
        public virtual string ArquivoXmlNFe { get; protected set; }

        /// <summary>
        /// Parameterless constructor leaves every property at its default, so strings are null and
        /// DataHora is DateTime.MinValue.
        /// </summary>
        public HistoricoManifestacaoDestinatario()
        {
        }

        /// <summary>
        /// Stores each argument as given, without validation, so null or empty strings are kept.
        /// </summary>
        public HistoricoManifestacaoDestinatario(
            string numeroProtocolo,
            string usuario,
            DateTime dataHora,
            SituacaoManifestacaoDestinatario situacao,
            string observacao,
            string arquivoXmlNFe)
        {
            NumeroProtocolo = numeroProtocolo;
            Usuario = usuario;
            DataHora = dataHora;
            Situacao = situacao;
            Observacao = observacao;
            ArquivoXmlNFe = arquivoXmlNFe;
        }
    }
}
