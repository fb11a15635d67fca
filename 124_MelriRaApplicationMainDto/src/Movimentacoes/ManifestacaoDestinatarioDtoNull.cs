/*
 * Stands in for a missing manifestation record. It overrides only the getters with fixed empty,
 * zero or default values, so assignments still reach the inherited setters but reads ignore them.
 * NumeroNota and Historico are not overridden and keep the base behavior.
 */
using System.Linq;
using System.Collections.Generic;
using System;

using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ManifestacaoDestinatarioDtoNull : ManifestacaoDestinatarioDto
    {
        public override string ChaveAcesso => string.Empty;
        public override string Cnpj => string.Empty;
        public override string Cpf => string.Empty;
        public override string RazaoSocial => string.Empty;
        public override string Ie => string.Empty;
        public override DateTime DataEmissao => default(DateTime);
        public override decimal ValorTotal => decimal.Zero;
        public override DateTime DataHoraAutorizacao => default(DateTime);
        /// <summary>
        /// Returns a fresh instance on every read, so changes made to one result are not kept.
        /// </summary>
        public override SituacaoManifestacaoDestinatarioDto Situacao => new SituacaoManifestacaoDestinatarioDto();
        public override IEnumerable<SituacaoManifestacaoDestinatarioDto> OpcoesSituacao => Enumerable.Empty<SituacaoManifestacaoDestinatarioDto>();
        public override IEnumerable<HistoricoManifestacaoDestinatarioDto> Historicos => Enumerable.Empty<HistoricoManifestacaoDestinatarioDtoNull>();
        public override bool XmlImportado => false;
        public override int TipoOperacao => 0;
        /// <summary>
        /// Returns empty even though TipoOperacao is 0, for which the base would yield "Entrada".
        /// </summary>
        public override string TipoOperacaoToText => string.Empty;
    }
}
