/*
 * Converts ConciliacaoFinanceira entities to DTOs and back. A null entity becomes a
 * ConciliacaoFinanceiraDtoNull instead of null. Morfar treats that same null-object type as "no
 * entity" and returns null, so the two directions mirror each other. Fields common to entities are
 * added by EntityProjection after the reconciliation-specific ones are set.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.ConciliacoesBancarias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Financeiros.ConciliacoesBancarias;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class ConciliacaoFinanceiraProjection
    {
        public static ConciliacaoFinanceiraDto ProjectedAsDto(this ConciliacaoFinanceira conciliacao)
        {
            if (HelperObject.IsNull(conciliacao))
            {
                return new ConciliacaoFinanceiraDtoNull();
            }
            var result = new ConciliacaoFinanceiraDto
            {
                Id = HelperObject.ToStringOrEmpty(conciliacao.Id),
                ParcelaReferencia = HelperString.ToStringEmptyWhenNull(conciliacao.ParcelaReferencia),
                Conciliado = conciliacao.Conciliado
            };
            // The result is cast with as, so the caller gets the same DTO object that
            // EntityProjection returns, typed as ConciliacaoFinanceiraDto.
            return EntityProjection.ProjectedAsDto(result, conciliacao) as ConciliacaoFinanceiraDto;
        }

        public static IEnumerable<ConciliacaoFinanceiraDto> ProjectedAsCollectionDto(this IEnumerable<ConciliacaoFinanceira> conciliacoes)
        {
            var list = HelperIEnumerable.ToListEmptyWhenNull(conciliacoes);
            if (list.Any())
            {
                // Select is deferred: each enumeration of the returned sequence runs
                // ProjectedAsDto over the list again.
                return list.Select(ProjectedAsDto);
            }
            // An empty sequence of the null-object type is returned. IEnumerable covariance lets
            // it be typed as a ConciliacaoFinanceiraDto sequence, and callers see no items.
            IEnumerable<ConciliacaoFinanceiraDto> result = Enumerable.Empty<ConciliacaoFinanceiraDtoNull>();
            return result;
        }

        public static ConciliacaoFinanceira Morfar(this ConciliacaoFinanceiraDto dto)
        {
            // Only the null-object DTO maps back to null. Any other DTO is rebuilt through the
            // entity builder with its id, version, active flag, reference and reconciled flag.
            if (!HelperObject.Is<ConciliacaoFinanceiraDtoNull>(dto))
            {
                return ConciliacaoFinanceira.Criar()
                    .ComId(dto.Id)
                    .ComVersao(dto.Versao)
                    .ComAtivo(dto.Ativo)
                    .ComParcelaReferencia(dto.ParcelaReferencia)
                    .ComConciliado(dto.Conciliado)
                    .Build();
            }
            return null;
        }
    }
}
