/*
 * Converts product components between domain objects and DTOs in both directions, one at a time or
 * as sequences. Going out, the component's concrete subtype decides which numeric fields are
 * filled, and a null component becomes a ComponenteDtoNull. Coming in, every DTO value is handed
 * to a fluent ComponenteFactory, which builds the domain object.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Infrastructure.Crosscutting;
    using System.Collections.Generic;
    using System.Linq;

    public static class ComponenteProjection
    {
        public static ComponenteDto ProjectedAsDto(this ComponenteBase componente)
        {
            if (!componente.IsNull())
            {
                // Quantidade comes only from a Componente, while Percentual and EstoqueReferencia
                // come only from a ComponentePercentual. When To yields null, the field falls back
                // to zero or an empty string. For example, if To yields null for the non-matching
                // type, a percentage component with Percentual 12.5 projects as Quantidade 0 and
                // Percentual 12.5.
                return new ComponenteDto
                {
                    ProdutoReferencia = componente.ProdutoReferencia.ToString(),
                    ProdutoDescricao = componente.ProdutoDescricao.ToStringEmptyWhenNull(),
                    Quantidade = componente.To<Componente>()?.Quantidade ?? decimal.Zero,
                    Percentual = componente.To<ComponentePercentual>()?.Percentual ?? decimal.Zero,
                    EstoqueReferencia = componente.To<ComponentePercentual>()?.EstoqueReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                    Opcional = componente.Opcional
                };
            }

            return new ComponenteDtoNull();
        }

        public static IEnumerable<ComponenteDto> ProjectedAsCollectionDto(this IEnumerable<ComponenteBase> componentes)
        {
            // Null input becomes an empty list, so a null sequence and an empty one both return
            // Enumerable.Empty.
            var componentesList = componentes.ToListEmptyWhenNull();

            if (componentesList.Any())
            {
                // ToList runs the projection once, here, so the returned sequence does not
                // re-project each component every time it is enumerated.
                IEnumerable<ComponenteDto> dtoParaRetornar = componentesList
                    .Select(ProjectedAsDto)
                    .ToList();

                return dtoParaRetornar;
            }

            return Enumerable.Empty<ComponenteDto>();
        }

        /// <summary>
        /// Quantidade and Percentual are both passed to the factory whatever kind of component the
        /// DTO came from, and EstoqueReferencia is not passed.
        /// </summary>
        public static ComponenteBase Morfar(this ComponenteDto componenteDto)
        {
            return FluentFactory<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ComponenteFactory>
                            .Init()
                            .SetarProdutoDescricao(componenteDto.ProdutoDescricao)
                            .SetarProdutoReferencia(componenteDto.ProdutoReferencia)
                            .SetarQuantidade(componenteDto.Quantidade)
                            .SetarPercentual(componenteDto.Percentual)
                            .SetarOpcional(componenteDto.Opcional)
                            .Criar();
        }

        public static IEnumerable<ComponenteBase> MorfarCollection(this IEnumerable<ComponenteDto> componentesDto)
        {
            // Select is lazy, so each DTO is converted when the result is enumerated and is
            // converted again on every later enumeration.
            if (componentesDto.ToListEmptyWhenNull().Any())
            {
                return componentesDto.Select(Morfar);
            }
            return Enumerable.Empty<ComponenteBase>();
        }
    }
}
