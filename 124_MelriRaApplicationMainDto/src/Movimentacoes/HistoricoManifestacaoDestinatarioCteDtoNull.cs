/*
 * Null-object history entry in which protocol, user, date and situation are fixed, while
 * reference, note and XML stay writable on their own fields.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoManifestacaoDestinatarioCteDtoNull : HistoricoManifestacaoDestinatarioCteDto
    {
        /// <summary>
        /// These are separate from the base class's private fields, so values set here are read
        /// back only through these overrides.
        /// </summary>
        private string manifestacaoDestinatarioReferencia = string.Empty;
        private string observacao = string.Empty;
        private string arquivoXmlCTe = string.Empty;

        public override string NumeroProtocolo => string.Empty;
        public override string Usuario => string.Empty;
        public override DateTime DataHora => default;

        public override string ManifestacaoDestinatarioReferencia
        {
            get => manifestacaoDestinatarioReferencia;
            set => manifestacaoDestinatarioReferencia = value;
        }

        /// <summary>
        /// Returns a new situation on every read, and the inherited setter writes a base field that
        /// this getter ignores.
        /// </summary>
        public override SituacaoManifestacaoDestinatarioCteDto Situacao => new SituacaoManifestacaoDestinatarioCteDto();

        public override string Observacao
        {
            get => observacao;
            set => observacao = value;
        }

        public override string ArquivoXmlCTe
        {
            get => arquivoXmlCTe;
            set => arquivoXmlCTe = value;
        }
    }
}
