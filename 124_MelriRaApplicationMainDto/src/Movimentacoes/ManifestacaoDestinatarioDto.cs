/*
 * Describes one recipient-manifestation record built on EntityBaseDto: the access key, issuer
 * identification, dates, total, current situation with its options, and history. Two read-only
 * properties derive their values, one from the access key and one from the operation type.
 * Reference properties start empty or as new or null-object instances. Every member is virtual, so
 * ManifestacaoDestinatarioDtoNull can override it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(ManifestacaoDestinatarioDtoNull))]
    public class ManifestacaoDestinatarioDto : EntityBaseDto
    {
        public virtual string ChaveAcesso { get; set; } = string.Empty;
        /// <summary>
        /// Has no setter. It is recomputed on each read from ChaveAcesso via
        /// HelperString.CopiarTexto with 25, 9 and true, so it always follows the current key.
        /// </summary>
        public virtual string NumeroNota => HelperString.CopiarTexto(ChaveAcesso, 25, 9, true);
        public virtual string Cnpj { get; set; } = string.Empty;
        public virtual string Cpf { get; set; } = string.Empty;
        public virtual string RazaoSocial { get; set; } = string.Empty;
        public virtual string Ie { get; set; } = string.Empty;
        public virtual DateTime DataEmissao { get; set; }
        public virtual decimal ValorTotal { get; set; }
        public virtual DateTime DataHoraAutorizacao { get; set; }
        public virtual SituacaoManifestacaoDestinatarioDto Situacao { get; set; } = new SituacaoManifestacaoDestinatarioDto();
        public virtual IEnumerable<SituacaoManifestacaoDestinatarioDto> OpcoesSituacao { get; set; } = Enumerable.Empty<SituacaoManifestacaoDestinatarioDto>();
        public virtual HistoricoManifestacaoDestinatarioDto Historico { get; set; } = new HistoricoManifestacaoDestinatarioDtoNull();
        public virtual IEnumerable<HistoricoManifestacaoDestinatarioDto> Historicos { get; set; } = Enumerable.Empty<HistoricoManifestacaoDestinatarioDto>();
        public virtual bool XmlImportado { get; set; }
        public virtual int TipoOperacao { get; set; }
        /// <summary>
        /// Value 0 yields "Entrada"; any other value, such as 1 or -1, yields "Saída".
        /// </summary>
        public virtual string TipoOperacaoToText => TipoOperacao == 0 ? "Entrada" : "Saída";
    }
}
