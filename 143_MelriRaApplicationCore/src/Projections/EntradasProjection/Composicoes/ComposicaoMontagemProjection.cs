/*
 * Converts company compositions into assembly-composition DTOs, returning
 * ComposicaoMontagemDtoNull objects in place of null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.EntradasProjection.Composicoes
{
    public static class ComposicaoMontagemProjection
    {
        /// <summary>
        /// The composition itself is cast to ProdutoServicoEmpresa and its projection becomes
        /// Composicao; null input yields the null-object DTO.
        /// </summary>
        public static ComposicaoMontagemDto ProjectedComposicaoMontagemAsDto(this ComposicaoEmpresa composicao)
        {
            if (!composicao.IsNull())
            {
                return new ComposicaoMontagemDto()
                {
                    Composicao = ((ProdutoServicoEmpresa)composicao).ProjectedAsDto()
                };
            }
            return new ComposicaoMontagemDtoNull();
        }

        /// <summary>
        /// Null or empty input returns an empty list of the null-object type, seen as the base type
        /// through IEnumerable covariance; otherwise the returned query is deferred and re-projects
        /// each composition whenever it is enumerated.
        /// </summary>
        public static IEnumerable<ComposicaoMontagemDto> ProjectedComposicaoMontagemAsCollectionDto(
            this IEnumerable<ComposicaoEmpresa> composicoes)
        {
            var composicaoEmpresaList = composicoes.ToListEmptyWhenNull();

            if (composicaoEmpresaList.Any())
            {
                return from x in composicaoEmpresaList
                    select ProjectedComposicaoMontagemAsDto(x);
            }

            IEnumerable<ComposicaoMontagemDto> composicaoEmpresaNullList = new List<ComposicaoMontagemDtoNull>();

            return composicaoEmpresaNullList;
        }
    }
}
