/*
 * Maps per-UF fuel origin entries (import indicator, origin UF code and percentage) between entity
 * and DTO, one at a time and as sequences. A null entity becomes UfCombustivelDtoNull, and that
 * null-object DTO morphs back to a null entity.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class UfCombustivelProjection
    {
        public static UfCombustivelDto ProjectedAsDto(this UfCombustivel ufCombustivel)
        {
            if (ufCombustivel.IsNull())
                return new UfCombustivelDtoNull();

            return
                new UfCombustivelDto
                {
                    IndicadorImportacao = ufCombustivel.IndicadorImportacao,
                    CodigoUfOrigem = ufCombustivel.CodigoUfOrigem,
                    PercentualOrigemUf = ufCombustivel.PercentualOrigemUf
                };
        }

        public static IEnumerable<UfCombustivelDto> ProjectedAsCollectionDto(this IEnumerable<UfCombustivel> ufsOrigemCombustivel)
        {
            // A null or empty input gives an empty sequence; otherwise the result is a lazy Select
            // over the original input, evaluated again on each enumeration.
            if (!ufsOrigemCombustivel.ToListEmptyWhenNull().Any())
                return Enumerable.Empty<UfCombustivelDto>();

            return
                ufsOrigemCombustivel.Select(ProjectedAsDto);
        }

        public static UfCombustivel Morfar(this UfCombustivelDto ufDto)
        {
            // Detects the null-object subtype; an ordinary DTO goes through the factory setters,
            // ending with Criar.
            if (!ufDto.Is<UfCombustivelDtoNull>())
            {
                return
                    FluentFactory<UfCombustivelFactory>.Init()
                        .SetarIndicadorImportacao(ufDto.IndicadorImportacao)
                        .SetarCodigoUfOrigem(ufDto.CodigoUfOrigem)
                        .SetarPercentualOrigemUf(ufDto.PercentualOrigemUf)
                        .Criar();
            }

            return null;
        }

        public static IEnumerable<UfCombustivel> MorfarCollection(this IEnumerable<UfCombustivelDto> ufsDto)
        {
            // A collection holding UfCombustivelDtoNull items yields null entries in the result,
            // because Morfar returns null for them.
            if (ufsDto.ToListEmptyWhenNull().Any())
                return ufsDto.Select(Morfar);

            return Enumerable.Empty<UfCombustivel>();
        }
    }
}
