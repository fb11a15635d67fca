/*
 * Records one recipient manifestation event for a CT-e as mutable virtual properties. The backing
 * fields start empty or hold a new situation object, so reads return no null until a caller
 * assigns one.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Lets data contract serialization accept HistoricoManifestacaoDestinatarioCteDtoNull wherever
    /// this type is declared.
    /// </summary>
    [KnownType(typeof(HistoricoManifestacaoDestinatarioCteDtoNull))]
    public class HistoricoManifestacaoDestinatarioCteDto
    {
        private string numeroProtocolo = string.Empty;
        private string usuario = string.Empty;
        private string manifestacaoDestinatarioReferencia = string.Empty;
        /// <summary>
        /// Created along with the instance, so Situacao is non-null unless a caller sets it to
        /// null.
        /// </summary>
        private SituacaoManifestacaoDestinatarioCteDto situacao = new SituacaoManifestacaoDestinatarioCteDto();
        private string observacao = string.Empty;
        private string arquivoXmlCTe = string.Empty;

        public virtual string NumeroProtocolo
        {
            get => numeroProtocolo;
            set => numeroProtocolo = value;
        }

        public virtual string Usuario
        {
            get => usuario;
            set => usuario = value;
        }

        /// <summary>
        /// Has no initializer, so it reads DateTime.MinValue until set.
        /// </summary>
        public virtual DateTime DataHora { get; set; }

        public virtual string ManifestacaoDestinatarioReferencia
        {
            get => manifestacaoDestinatarioReferencia;
            set => manifestacaoDestinatarioReferencia = value;
        }

        public virtual SituacaoManifestacaoDestinatarioCteDto Situacao
        {
            get => situacao;
            set => situacao = value;
        }

        public virtual string Observacao
        {
            get => observacao;
            set => observacao = value;
        }

        public virtual string ArquivoXmlCTe
        {
            get => arquivoXmlCTe;
            set => arquivoXmlCTe = value;
        }
    }
}
