/*
 * Holds one history entry with a protocol number, user, timestamp, reference, situation,
 * observation and an XML text. The base class keeps every reference property non-null through
 * empty defaults and setters that throw on null. HistoricoManifestacaoDestinatarioDtoNull mixes
 * two behaviours. NumeroProtocolo, Usuario, DataHora and Situacao always return fixed values, and
 * writes to them go to the base and are ignored on read. ManifestacaoDestinatarioReferencia,
 * Observacao and ArquivoXmlNFe are fully overridden with the subclass's own fields, so they stay
 * settable and readable.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Lets DataContractSerializer accept the Null subclass wherever this type is declared.
    /// </summary>
    [KnownType(typeof(HistoricoManifestacaoDestinatarioDtoNull))]
    public class HistoricoManifestacaoDestinatarioDto
    {
        public virtual string NumeroProtocolo
        {
            get { return this.numeroProtocolo; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.numeroProtocolo = value;
            }
        }

        public virtual string Usuario
        {
            get { return this.usuario; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.usuario = value;
            }
        }

        /// <summary>
        /// DataHora has no initializer, so an unassigned value is default(DateTime), the same
        /// instant as DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataHora { get; set; }

        public virtual string ManifestacaoDestinatarioReferencia
        {
            get { return this.manifestacaoDestinatarioReferencia; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.manifestacaoDestinatarioReferencia = value;
            }
        }

        public virtual SituacaoManifestacaoDestinatarioDto Situacao
        {
            get { return this.situacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.situacao = value;
            }
        }

        public virtual string Observacao
        {
            get { return this.observacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.observacao = value;
            }
        }

        public virtual string ArquivoXmlNFe
        {
            get { return this.arquivoXmlNFe; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.arquivoXmlNFe = value;
            }
        }

        private String numeroProtocolo = string.Empty;
        private String usuario = string.Empty;
        private String manifestacaoDestinatarioReferencia = string.Empty;
        private SituacaoManifestacaoDestinatarioDto situacao = new SituacaoManifestacaoDestinatarioDto();
        private string observacao = string.Empty;
        private string arquivoXmlNFe = string.Empty;
    }

    /// <summary>
    /// On this subclass only the three fully overridden properties keep what is written to them.
    /// For example, setting Usuario to "x" still reads back as an empty string, while setting
    /// Observacao to "x" reads back "x".
    /// </summary>
    public class HistoricoManifestacaoDestinatarioDtoNull : HistoricoManifestacaoDestinatarioDto
    {
        public override string NumeroProtocolo => string.Empty;

        public override string Usuario => string.Empty;

        /// <summary>
        /// default(DateTime) equals DateTime.MinValue, so this matches an unassigned DataHora on
        /// the base class.
        /// </summary>
        public override DateTime DataHora => default(DateTime);

        /// <summary>
        /// Overrides both accessors against this class's own field, so a value set here is returned
        /// by later reads and the base's field stays empty. The null check mirrors the base
        /// setter's.
        /// </summary>
        public override string ManifestacaoDestinatarioReferencia
        {
            get { return this.manifestacaoDestinatarioReferencia; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.manifestacaoDestinatarioReferencia = value;
            }
        }

        /// <summary>
        /// A new instance is built on every read, so edits to the returned object are not kept.
        /// </summary>
        public override SituacaoManifestacaoDestinatarioDto Situacao => new SituacaoManifestacaoDestinatarioDto();

        public override string Observacao
        {
            get { return this.observacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.observacao = value;
            }
        }

        public override string ArquivoXmlNFe
        {
            get { return this.arquivoXmlNFe; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.arquivoXmlNFe = value;
            }
        }

        /// <summary>
        /// These are separate from the base's private fields of the same names, which the subclass
        /// cannot reach. On a Null instance the base copies keep their empty defaults.
        /// </summary>
        private String manifestacaoDestinatarioReferencia = string.Empty;
        private string observacao = string.Empty;
        private string arquivoXmlNFe = string.Empty;
    }
}
