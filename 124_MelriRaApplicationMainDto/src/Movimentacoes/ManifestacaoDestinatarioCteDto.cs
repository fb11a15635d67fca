/*
 * Holds a manifestation record made of an access key, issuer identifiers, dates, total value, a
 * current situation with its options, and history entries. The null-object subclass fixes most
 * members to empty, zero or minimum values. Because it overrides only the getters, assignments
 * still reach the base setters, but reads never show them.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(ManifestacaoDestinatarioCteDtoNull))]
    [NullGuard(ValidationFlags.All)]
    public class ManifestacaoDestinatarioCteDto : EntityBaseDto
    {
        public virtual String ChaveAcesso { get; set; } = String.Empty;
        /// <summary>
        /// Computed on each read from ChaveAcesso by calling CopiarTexto with 25 and 9, so it
        /// follows any change to the key and is not stored.
        /// </summary>
        public virtual String NumeroNota => ChaveAcesso?.CopiarTexto(25, 9);
        public virtual String Cnpj { get; set; } = String.Empty;
        public virtual String RazaoSocial { get; set; } = String.Empty;
        public virtual String Ie { get; set; } = String.Empty;
        public virtual DateTime DataEmissao { get; set; }
        public virtual Decimal ValorTotal { get; set; }
        public virtual DateTime DataHoraAutorizacao { get; set; }
        /// <summary>
        /// Starts as a plain new instance, while Historico starts as its null-object type.
        /// </summary>
        public virtual SituacaoManifestacaoDestinatarioCteDto Situacao { get; set; } = new SituacaoManifestacaoDestinatarioCteDto();
        public virtual IEnumerable<SituacaoManifestacaoDestinatarioCteDto> OpcoesSituacao { get; set; } = Enumerable.Empty<SituacaoManifestacaoDestinatarioCteDto>();
        public virtual HistoricoManifestacaoDestinatarioCteDto Historico { get; set; } = new HistoricoManifestacaoDestinatarioCteDtoNull();
        public virtual IEnumerable<HistoricoManifestacaoDestinatarioCteDto> Historicos { get; set; } = Enumerable.Empty<HistoricoManifestacaoDestinatarioCteDto>();
        public virtual Boolean XmlImportado { get; set; }
    }

    [NullGuard(ValidationFlags.All)]
    public class ManifestacaoDestinatarioCteDtoNull : ManifestacaoDestinatarioCteDto
    {
        public override String ChaveAcesso => String.Empty;
        public override String Cnpj => String.Empty;
        public override String RazaoSocial => String.Empty;
        public override String Ie => String.Empty;
        /// <summary>
        /// Dates read as DateTime.MinValue here, not as a value supplied by a caller.
        /// </summary>
        public override DateTime DataEmissao => DateTime.MinValue;
        public override Decimal ValorTotal => Decimal.Zero;
        public override DateTime DataHoraAutorizacao => DateTime.MinValue;
        /// <summary>
        /// Each read returns a new instance, so changes made to a returned object are gone on the
        /// next read.
        /// </summary>
        public override SituacaoManifestacaoDestinatarioCteDto Situacao => new SituacaoManifestacaoDestinatarioCteDto();
        public override IEnumerable<SituacaoManifestacaoDestinatarioCteDto> OpcoesSituacao => Enumerable.Empty<SituacaoManifestacaoDestinatarioCteDto>();
        /// <summary>
        /// The empty sequence of the null subtype fits here because IEnumerable is covariant.
        /// Historico is not overridden, so it stays readable and settable on this class.
        /// </summary>
        public override IEnumerable<HistoricoManifestacaoDestinatarioCteDto> Historicos => Enumerable.Empty<HistoricoManifestacaoDestinatarioCteDtoNull>();
        public override Boolean XmlImportado => false;
    }
}
