/*
 * Maps the CT-e NF-e domain entity to its DTO and back, one at a time or as collections.
 * Domain-to-DTO copies each field, sending the text fields through
 * HelperString.ToStringEmptyWhenNull. DTO-to-domain rebuilds the entity through its fluent
 * builder. The collection methods first turn their input into a list with HelperIEnumerable. They
 * return an empty sequence when that list has no items and otherwise project it lazily.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte {
    public static class ConhecimentoTransporteEletronicoNfeProjection {
        /// <summary>
        /// nfeCte is read directly without a null check, unlike Morfar, which tests its argument
        /// first.
        /// </summary>
        public static ConhecimentoTransporteEletronicoNfeDto ProjectedAsDto(this ConhecimentoTransporteEletronicoNfe nfeCte) {
            return new ConhecimentoTransporteEletronicoNfeDto {
                Modelo = HelperString.ToStringEmptyWhenNull(nfeCte.Modelo),
                Serie = HelperString.ToStringEmptyWhenNull(nfeCte.Serie),
                Numero = nfeCte.Numero,
                DataEmissao = nfeCte.DataEmissao,
                ValorBaseCalculoIcms = nfeCte.ValorBaseCalculoIcms,
                ValorTotalIcms = nfeCte.ValorTotalIcms,
                ValorBaseCalculoIcmsSt = nfeCte.ValorBaseCalculoIcmsSt,
                ValorTotalIcmsSt = nfeCte.ValorTotalIcmsSt,
                ValorTotalProdutos = nfeCte.ValorTotalProdutos,
                ValorTotalNota = nfeCte.ValorTotalNota,
                CfopPredominante = nfeCte.CfopPredominante,
                PesoTotal = nfeCte.PesoTotal,
                ChaveAcesso = HelperString.ToStringEmptyWhenNull(nfeCte.ChaveAcesso),
                PinSuframa = HelperString.ToStringEmptyWhenNull(nfeCte.PinSuframa),
                DataPrevistaEntrega = nfeCte.DataPrevistaEntrega,
                TipoDocumentoOriginario = nfeCte.TipoDocumentoOriginario,
                DescricaoOutros = HelperString.ToStringEmptyWhenNull(nfeCte.DescricaoOutros),
                IsOutros = nfeCte.IsOutros
            };
        }

        public static IEnumerable<ConhecimentoTransporteEletronicoNfeDto> ProjectedAsCollectionDto(this IEnumerable<ConhecimentoTransporteEletronicoNfe> dtos) {

            var param = HelperIEnumerable.ToListEmptyWhenNull(dtos);

            if (!param.Any()) {
                return Enumerable.Empty<ConhecimentoTransporteEletronicoNfeDto>();
            }

            // Select is deferred, so ProjectedAsDto runs only when the caller enumerates. Each new
            // enumeration builds fresh DTOs from the same list.
            return param.Select(ProjectedAsDto);

        }

        public static ConhecimentoTransporteEletronicoNfe Morfar(this ConhecimentoTransporteEletronicoNfeDto dto) {
            // A null DTO yields a null entity, so a null item in MorfarCollection's input becomes
            // a null element in its output.
            if (HelperObject.IsNull(dto)) {
                return null;
            }

            // Starts from Criar() and sets every DTO field through one chained With call. Build()
            // then produces the entity, and the string fields are passed on as the DTO holds them.
            return ConhecimentoTransporteEletronicoNfe.Criar().ComModelo(dto.Modelo).ComSerie(dto.Serie).ComNumero(dto.Numero).ComDataEmissao(dto.DataEmissao).ComValorBaseCalculoIcms(dto.ValorBaseCalculoIcms).ComValorTotalIcms(dto.ValorTotalIcms).ComValorBaseCalculoIcmsSt(dto.ValorBaseCalculoIcmsSt).ComValorTotalIcmsSt(dto.ValorTotalIcmsSt).ComValorTotalProdutos(dto.ValorTotalProdutos).ComValorTotalNota(dto.ValorTotalNota).ComCfopPredominante(dto.CfopPredominante).ComPesoTotal(dto.PesoTotal).ComChaveAcesso(dto.ChaveAcesso).ComDataPrevistaEntrega(dto.DataPrevistaEntrega).ComPinSuframa(dto.PinSuframa).ComTipoDocumentoOriginario(dto.TipoDocumentoOriginario).ComDescricaoOutros(dto.DescricaoOutros).ComIsOutros(dto.IsOutros).Build();
        }

        public static IEnumerable<ConhecimentoTransporteEletronicoNfe> MorfarCollection(this IEnumerable<ConhecimentoTransporteEletronicoNfeDto> dtos) {

            var param = HelperIEnumerable.ToListEmptyWhenNull(dtos);

            if (!param.Any()) {
                return Enumerable.Empty<ConhecimentoTransporteEletronicoNfe>();
            }

            // Also deferred, so each enumeration calls Morfar again and creates new entity
            // instances.
            return param.Select(Morfar);
        }

    }
}
