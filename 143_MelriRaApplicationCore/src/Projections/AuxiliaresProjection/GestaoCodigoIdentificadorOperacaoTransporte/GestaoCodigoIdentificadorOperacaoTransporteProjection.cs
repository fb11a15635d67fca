/*
 * Extension methods turn CodigoIdentificadorOperacaoTransporte entities into
 * CodigoIdentificadorOperacaoTransporteDto objects, either one at a time or as a sequence.
 * ProjectedAsCollectionDto passes ProjectedAsDto to Select as its selector, so both paths share
 * the same null-object handling and field mapping. Neither method writes to the entity.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoCodigoIdentificadorOperacaoTransporte
{
    public static class GestaoCodigoIdentificadorOperacaoTransporteProjection
    {
        /// <summary>
        /// Copies identification, cancellation and closing data field by field. Most values pass
        /// through ToStringEmptyWhenNull. ManifestoEletronicoDocumentoFiscalReferencia,
        /// CodigoVerificador, TipoOperacao and the two dates are assigned without conversion.
        /// </summary>
        public static CodigoIdentificadorOperacaoTransporteDto ProjectedAsDto(this CodigoIdentificadorOperacaoTransporte codigoIdentificadorOperacaoTransporte)
        {
            // When HelperObject.IsNull flags the entity, a
            // CodigoIdentificadorOperacaoTransporteDtoNull instance comes back instead of null,
            // and none of the entity's properties below are read.
            if (HelperObject.IsNull(codigoIdentificadorOperacaoTransporte))
                return new CodigoIdentificadorOperacaoTransporteDtoNull();

            var codigoIdentificadorOperacaoTransporteDto = new CodigoIdentificadorOperacaoTransporteDto
            {
                Id = codigoIdentificadorOperacaoTransporte.Id.ToStringEmptyWhenDefault(),
                ManifestoEletronicoDocumentoFiscalReferencia = codigoIdentificadorOperacaoTransporte.ManifestoEletronicoDocumentoFiscalReferencia,
                IdOperacaoTransporte = codigoIdentificadorOperacaoTransporte.IdOperacaoTransporte.ToStringEmptyWhenNull(),
                CodigoIdentificacaoOperacao = codigoIdentificadorOperacaoTransporte.CodigoIdentificacaoOperacao.ToStringEmptyWhenNull(),
                CodigoVerificador = codigoIdentificadorOperacaoTransporte.CodigoVerificador,
                Protocolo = codigoIdentificadorOperacaoTransporte.Protocolo.ToStringEmptyWhenNull(),
                Codigo = codigoIdentificadorOperacaoTransporte.Codigo.ToStringEmptyWhenNull(),
                TipoOperacao = codigoIdentificadorOperacaoTransporte.TipoOperacao,
                CodigoIdentificacaoOperacaoCancelamento = codigoIdentificadorOperacaoTransporte.CodigoIdentificacaoOperacaoCancelamento.ToStringEmptyWhenNull(),
                DataCancelamento = codigoIdentificadorOperacaoTransporte.DataCancelamento,
                ProtocoloCancelamento = codigoIdentificadorOperacaoTransporte.ProtocoloCancelamento.ToStringEmptyWhenNull(),
                CodigoCancelamento = codigoIdentificadorOperacaoTransporte.CodigoCancelamento.ToStringEmptyWhenNull(),
                MotivoCancelamento = codigoIdentificadorOperacaoTransporte.MotivoCancelamento.ToStringEmptyWhenNull(),
                CodigoIdentificacaoOperacaoEncerramento = codigoIdentificadorOperacaoTransporte.CodigoIdentificacaoOperacaoEncerramento.ToStringEmptyWhenNull(),
                DataEncerramento = codigoIdentificadorOperacaoTransporte.DataEncerramento,
                ProtocoloEncerramento = codigoIdentificadorOperacaoTransporte.ProtocoloEncerramento.ToStringEmptyWhenNull(),
                CodigoEncerramento = codigoIdentificadorOperacaoTransporte.CodigoEncerramento.ToStringEmptyWhenNull()
            };

            return codigoIdentificadorOperacaoTransporteDto;
        }

        /// <summary>
        /// Materializes the input once, then returns a lazy Select over that list. DTOs are built
        /// only when the result is enumerated, and each new enumeration builds new DTO instances.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<CodigoIdentificadorOperacaoTransporteDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<CodigoIdentificadorOperacaoTransporte> codigosIdentificadoresOperacoesTransporte)
        {
            var codigosIdentificadoresOperacoesTransporteToList = codigosIdentificadoresOperacoesTransporte.ToListEmptyWhenNull();
            if (codigosIdentificadoresOperacoesTransporteToList.Any())
                return codigosIdentificadoresOperacoesTransporteToList.Select(ProjectedAsDto);

            // When the list has no items, an empty List of the null-object DTO type is returned.
            // IEnumerable<T> covariance lets it stand as a sequence of
            // CodigoIdentificadorOperacaoTransporteDto.
            System.Collections.Generic.IEnumerable<CodigoIdentificadorOperacaoTransporteDto> objetoCodigoIdentificadorOperacaoTransporteDto = new System.Collections.Generic.List<CodigoIdentificadorOperacaoTransporteDtoNull>();
            return objetoCodigoIdentificadorOperacaoTransporteDto;
        }
    }
}
