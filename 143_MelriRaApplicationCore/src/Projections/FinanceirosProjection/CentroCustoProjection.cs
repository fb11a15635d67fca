/*
 * Converts cost-centre aggregates (CentroCusto) to CentroCustoDto and back, one at a time or as
 * sequences. On the way out, a null input becomes a CentroCustoDtoNull marker. On the way in, that
 * marker, or a sequence typed as CentroCustoDtoNull, becomes null, so an empty list sent out and
 * back ends as null rather than as an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class CentroCustoProjection
    {
        /// <summary>
        /// Sets the cost-centre fields first, then passes the DTO to the ProjectedAsDto(entity)
        /// overload for the remaining base fields; the as cast yields null if that overload returns
        /// something that is not a CentroCustoDto.
        /// </summary>
        public static CentroCustoDto ProjectedAsDto(this CentroCusto centroCusto)
        {
            return !centroCusto.IsNull()
                ? new CentroCustoDto
                {
                    Descricao = centroCusto.Descricao.ToStringEmptyWhenNull(),
                    CodigoUnicoAntecessor = centroCusto.CodigoUnicoAntecessor.ToStringEmptyWhenNull(),
                    CodigoUnico = centroCusto.CodigoUnico.ToStringEmptyWhenNull(),
                    IsUltimoNivel = centroCusto.IsUltimoNivel,
                    AlertarNaoPermitidoParcelaManual = centroCusto.AlertarNaoPermitidoParcelaManual,
                    CodigoContabil = centroCusto.CodigoContabil.ToStringEmptyWhenNull(),
                }.ProjectedAsDto(centroCusto) as CentroCustoDto
                : new CentroCustoDtoNull() as CentroCustoDto;
        }

        public static IEnumerable<CentroCustoDto> ProjectedAsCollectionDto(this IEnumerable<CentroCusto> centrosCusto)
        {
            var centroCustoCollection = centrosCusto.ToListEmptyWhenNull();

            // Select is lazy, so each element is projected only when the result is enumerated.
            // Null or empty input returns an empty List<CentroCustoDtoNull>, which covariance lets
            // pass as IEnumerable<CentroCustoDto>.
            return centroCustoCollection.Any()
                ? centroCustoCollection.Select(ProjectedAsDto)
                : new List<CentroCustoDtoNull>() as IEnumerable<CentroCustoDto>;
        }
        
        public static CentroCusto Morfar(this CentroCustoDto centroCustoDto)
        {
            // A CentroCustoDtoNull gives null; any other DTO is rebuilt through
            // CentroCustoFactory, with its id, active flag and version carried over.
            return !centroCustoDto.Is<CentroCustoDtoNull>()
                ? FluentFactory<CentroCustoFactory>
                    .Init()
                    .SetarId(centroCustoDto.Id)
                    .SetarAtivo(centroCustoDto.Ativo)
                    .SetarVersao(centroCustoDto.Versao)
                    .SetarDescricao(centroCustoDto.Descricao)
                    .SetarCodigoUnico(centroCustoDto.CodigoUnico)
                    .SetarCodigoUnicoAntecessor(centroCustoDto.CodigoUnicoAntecessor)
                    .SetarAlertarNaoPermitidoParcelaManual(centroCustoDto.AlertarNaoPermitidoParcelaManual)
                    .SetarCodigoContabil(centroCustoDto.CodigoContabil)
                    .Criar()
                : null;
        }
        
        public static IEnumerable<CentroCusto> MorfarCollection(this IEnumerable<CentroCustoDto> centrosCusto)
        {
            // Matches the empty marker list that ProjectedAsCollectionDto returns and turns it
            // into null; any other sequence is mapped lazily through Morfar.
            return !centrosCusto.Is<IEnumerable<CentroCustoDtoNull>>()
                ? centrosCusto.Select(Morfar)
                : null;
        }
    }
}
