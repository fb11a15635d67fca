/*
 * Converts between the fiscal-document adjustment entity and its DTO in both directions.
 * ProjectedAsDto maps a single entity and ProjectedAsCollectionDto applies it to each element,
 * while Morfar rebuilds an entity from a DTO through the entity's fluent Criar builder. A null
 * entity becomes an AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull, and Morfar turns that
 * same null-object type back into null, so absence survives a round trip.
 */
using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public static class AjusteEInformacaoValorProvenienteDocumentoFiscalProjection
    {
        public static AjusteEInformacaoValorProvenienteDocumentoFiscalDto ProjectedAsDto(this AjusteEInformacaoValorProvenienteDocumentoFiscal ajusteEInformacaoValorProvenienteDocumentoFiscal)
        {
            // A null entity yields the null-object subclass rather than null, so callers can read
            // the result without a null check.
            if (HelperObject.IsNull(ajusteEInformacaoValorProvenienteDocumentoFiscal))
                return new AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull();

            // Only Codigo and Descricao are set here; the new DTO and the entity then go to the
            // ProjectedAsDto overload on the DTO, and its result is what this method returns.
            return new AjusteEInformacaoValorProvenienteDocumentoFiscalDto
            {
                Codigo = ajusteEInformacaoValorProvenienteDocumentoFiscal.Codigo.ToStringEmptyWhenNull(),
                Descricao = ajusteEInformacaoValorProvenienteDocumentoFiscal.Descricao.ToStringEmptyWhenNull()
            }.ProjectedAsDto(ajusteEInformacaoValorProvenienteDocumentoFiscal);
        }

        public static IEnumerable<AjusteEInformacaoValorProvenienteDocumentoFiscalDto> ProjectedAsCollectionDto(this IEnumerable<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajustesEInformacoesValoresProvenientesDocumentoFiscal)
        {
            // The input is materialised into a list first, so Any and Select work on the same
            // snapshot rather than enumerating the source twice.
            var ajustesEInformacoesValoresProvenientesDocumentoFiscalLista = ajustesEInformacoesValoresProvenientesDocumentoFiscal.ToListEmptyWhenNull();
            // Select is lazy, so each element is projected only when the result is enumerated. An
            // empty input gives an empty List of the null-object type, which the covariant
            // IEnumerable accepts as a DTO sequence.
            return ajustesEInformacoesValoresProvenientesDocumentoFiscalLista.Any()
                ? ajustesEInformacoesValoresProvenientesDocumentoFiscalLista.Select(ProjectedAsDto)
                : new List<AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull>();
        }

        public static AjusteEInformacaoValorProvenienteDocumentoFiscal Morfar(this AjusteEInformacaoValorProvenienteDocumentoFiscalDto planoContaContabilDto)
        {
            // The parameter name planoContaContabilDto is kept as it stands. Every DTO except the
            // null-object subclass is rebuilt, copying Id, Ativo, Versao, Codigo and Descricao.
            if (!HelperObject.Is<AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull>(planoContaContabilDto))
            {
                return AjusteEInformacaoValorProvenienteDocumentoFiscal.Criar()
                    .ComId(planoContaContabilDto.Id)
                    .ComAtivo(planoContaContabilDto.Ativo)
                    .ComVersao(planoContaContabilDto.Versao)
                    .ComCodigo(planoContaContabilDto.Codigo)
                    .ComDescricao(planoContaContabilDto.Descricao);
            }
            // Reached only for the null-object DTO, so an entity that was null before projection
            // comes back as null.
            return null;
        }
    }
}
