/*
 * Maps a fuel's set of UF origins to and from its DTO by passing each entry to
 * UfCombustivelProjection.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class OrigemUfCombustivelProjection
    {
        public static OrigemUfCombustivelDto ProjectedAsDto(this OrigemUfCombustivel origem)
        {
            if (!origem.IsNull())
            {
                return new OrigemUfCombustivelDto()
                {
                    UfOrigemCombustivel = UfCombustivelProjection.ProjectedAsCollectionDto(origem.UfsOrigemCombustivel).ToListEmptyWhenNull()
                };
            }

            return new OrigemUfCombustivelDtoNull();
        }

        public static OrigemUfCombustivel Morfar(this OrigemUfCombustivelDto origemUfDto)
        {
            // Only the null-object subtype counts as absent here, and absence maps to a null
            // entity rather than a null object.
            if (!origemUfDto.Is<OrigemUfCombustivelDtoNull>())
            {
                return FluentFactory<OrigemUfCombustivelFactory>.Init()
                             .SetarUfsOrigem(UfCombustivelProjection.MorfarCollection(origemUfDto.UfOrigemCombustivel))
                             .Criar();
            }

            return null;
        }
    }
}
