/*
 * Converts toll vouchers in both directions between the domain ValePedagio and ValePedagioDto,
 * either one at a time or as sequences. Projecting to a DTO replaces an absent voucher with an
 * empty DTO and passes the supplier, payer and receipt text through ToStringEmptyWhenNull.
 * Morphing back builds the voucher with the ValePedagio.Criar builder chain and returns null for
 * an absent DTO. The collection methods wrap the single-item methods in deferred Selects.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ValePedagioProjection
    {
        /// <summary>
        /// Projeta o objeto como Dto.
        /// </summary>
        /// <param name="valePedagio"></param>
        /// <returns></returns>
        public static ValePedagioDto ProjectedAsDto(this ValePedagio valePedagio)
        {
            if (!valePedagio.IsNull())
            {
                // Valor and TipoValePedagio are copied directly, while the three text fields are
                // normalized by ToStringEmptyWhenNull.
                return new ValePedagioDto
                {
                    CnpjFornecedor = valePedagio.CnpjFornecedor.ToStringEmptyWhenNull(),
                    DocumentoResponsavelPagamento = valePedagio.DocumentoResponsavelPagamento.ToStringEmptyWhenNull(),
                    NumeroComprovanteCompra = valePedagio.NumeroComprovanteCompra.ToStringEmptyWhenNull(),
                    Valor = valePedagio.Valor,
                    TipoValePedagio = valePedagio.TipoValePedagio
                };
            }

            // An empty DTO is returned instead of null, so null vouchers in a sequence still
            // project to usable DTOs.
            return new ValePedagioDto();
        }
        /// <summary>
        /// Projeta a coleção como coleção de Dto
        /// </summary>
        /// <param name="valesPedagio"></param>
        /// <returns></returns>
        public static IEnumerable<ValePedagioDto> ProjectedAsCollectionDto(this IEnumerable<ValePedagio> valesPedagio)
        {
            var valesPedagioCollection = valesPedagio.ToListEmptyWhenNull();
            if (!valesPedagioCollection.Any())
            {
                // An empty or absent input gives Enumerable.Empty, so callers always receive a
                // sequence they can enumerate.
                return Enumerable.Empty<ValePedagioDto>();
            }

            // The Select is deferred, so the DTOs are created only when the result is enumerated,
            // and again on each new enumeration.
            return valesPedagioCollection.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Morfa o Dto em objeto de domínio.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static ValePedagio Morfar(this ValePedagioDto dto)
        {
            if (!dto.IsNull())
            {
                // The DTO's text values reach the builder unchanged; the empty-string
                // normalization happens only in the domain-to-DTO direction.
                return ValePedagio.Criar()
                    .ComCnpjFornecedor(dto.CnpjFornecedor)
                    .ComDocumentoResponsavelPagamento(dto.DocumentoResponsavelPagamento)
                    .ComNumeroComprovanteCompra(dto.NumeroComprovanteCompra)
                    .ComValor(dto.Valor)
                    .ComTipoValePedagio(dto.TipoValePedagio);
            }

            // Null for an absent DTO means MorfarCollection keeps a null element wherever the
            // input list holds a null DTO.
            return null;
        }

        /// <summary>
        /// Morfa a coleção de Dto em uma coleção de objeto de domínio.
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public static IEnumerable<ValePedagio> MorfarCollection(this IEnumerable<ValePedagioDto> dtos)
        {
            var dtosCollection = dtos.ToListEmptyWhenNull();

            if (!dtosCollection.Any())
            {
                return Enumerable.Empty<ValePedagio>();
            }

            // Each element goes through Morfar above, lazily, each time the returned sequence is
            // enumerated.
            return dtosCollection.Select(Morfar);
        }
    }
}
