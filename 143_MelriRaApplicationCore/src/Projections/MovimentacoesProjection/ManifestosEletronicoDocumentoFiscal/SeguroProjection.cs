/*
 * Converts insurance records in both directions between the domain Seguro and SeguroDto, either
 * one item or a sequence at a time. Projecting to a DTO never yields null: an absent item becomes
 * an empty SeguroDto, and each text field goes through ToStringEmptyWhenNull. Morphing back builds
 * a Seguro through the Seguro.Criar builder chain and returns null for an absent DTO. The
 * collection methods apply the single-item methods through a deferred Select, so items are
 * converted each time the result is enumerated.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class SeguroProjection
    {
        /// <summary>
        /// Projeta o objeto como Dto.
        /// </summary>
        /// <param name="seguro"></param>
        /// <returns></returns>
        public static SeguroDto ProjectedAsDto(this Seguro seguro)
        {
            if (!seguro.IsNull())
            {
                // TipoResponsavelSeguro is copied as it is, while the six text fields pass through
                // ToStringEmptyWhenNull.
                return new SeguroDto
                {
                    CnpjSeguradora = seguro.CnpjSeguradora.ToStringEmptyWhenNull(),
                    DescricaoResponsavelSeguro = seguro.DescricaoResponsavelSeguro.ToStringEmptyWhenNull(),
                    DocumentoResponsavelSeguro = seguro.DocumentoResponsavelSeguro.ToStringEmptyWhenNull(),
                    NomeSeguradora = seguro.NomeSeguradora.ToStringEmptyWhenNull(),
                    NumeroApolice = seguro.NumeroApolice.ToStringEmptyWhenNull(),
                    NumeroAverbacao = seguro.NumeroAverbacao.ToStringEmptyWhenNull(),
                    TipoResponsavelSeguro = seguro.TipoResponsavelSeguro
                };
            }

            // An absent source gives an empty DTO rather than null, so callers can read its
            // properties without checking for null first.
            return new SeguroDto();
        }
        /// <summary>
        /// Projeta a coleção como coleção de Dto
        /// </summary>
        /// <param name="seguros"></param>
        /// <returns></returns>
        public static IEnumerable<SeguroDto> ProjectedAsCollectionDto(this IEnumerable<Seguro> seguros)
        {
            var segurosCollection = seguros.ToListEmptyWhenNull();
            // Empty input returns Enumerable.Empty instead of a Select over the empty list; both
            // enumerate to nothing.
            if (!segurosCollection.Any())
            {
                return Enumerable.Empty<SeguroDto>();
            }

            // Select is deferred, so no DTO exists until the result is enumerated, and enumerating
            // twice builds new DTOs twice.
            return segurosCollection.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Morfa o Dto em objeto de domínio.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static Seguro Morfar(this SeguroDto dto)
        {
            if (!dto.IsNull())
            {
                // Each Com call sets one field from the DTO, and the value of the last call in the
                // chain is what gets returned.
                return Seguro.Criar()
                    .ComCnpjSeguradora(dto.CnpjSeguradora)
                    .ComDescricaoResponsavelSeguro(dto.DescricaoResponsavelSeguro)
                    .ComDocumentoResponsavelSeguro(dto.DocumentoResponsavelSeguro)
                    .ComNomeSeguradora(dto.NomeSeguradora)
                    .ComNumeroApolice(dto.NumeroApolice)
                    .ComNumeroAverbacao(dto.NumeroAverbacao)
                    .ComTipoResponsavelSeguro(dto.TipoResponsavelSeguro);
            }

            // Unlike ProjectedAsDto, an absent input yields null here, so a null DTO inside a list
            // given to MorfarCollection becomes a null element of the result.
            return null;
        }

        /// <summary>
        /// Morfa a coleção de Dto em uma coleção de objeto de domínio.
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public static IEnumerable<Seguro> MorfarCollection(this IEnumerable<SeguroDto> dtos)
        {
            var dtosCollection = dtos.ToListEmptyWhenNull();

            if (!dtosCollection.Any())
            {
                return Enumerable.Empty<Seguro>();
            }

            return dtosCollection.Select(Morfar);
        }
    }
}
