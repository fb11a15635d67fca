/*
 * Converts company assembly components into assembly DTOs, giving null-object DTOs instead of null
 * for missing input.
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
    public static class ComponenteMontagemProjection
    {
        /// <summary>
        /// A non-null component yields a DTO whose product is cast to ProdutoServicoEmpresa and
        /// projected through that type's overload, with the needed quantity and component cost
        /// copied across; a null component yields a ComponenteMontagemDtoNull.
        /// </summary>
        public static ComponenteMontagemDto ProjectedAsDto(this ComponenteEmpresa componenteEmpresa)
        {
            if (!componenteEmpresa.IsNull())
            {
                return new ComponenteMontagemDto()
                {
                    ProdutoServicoEmpresa = ((ProdutoServicoEmpresa)componenteEmpresa.ProdutoEmpresa).ProjectedAsDto(),
                    QuantidadeNecessaria = componenteEmpresa.Quantidade,
                    ValorCusto = componenteEmpresa.ValorCustoComponente
                };
            }
            return new ComponenteMontagemDtoNull();
        }

        /// <summary>
        /// Null or empty input gives an empty list typed as ComponenteMontagemDtoNull, returned as
        /// the base type through IEnumerable covariance. Otherwise the query is deferred, so each
        /// enumeration projects again, and null elements become null-object DTOs.
        /// </summary>
        public static IEnumerable<ComponenteMontagemDto> ProjectedAsCollectionDto(
            this IEnumerable<ComponenteEmpresa> componentesEmpresa)
        {
            var componenteEmpresaList = componentesEmpresa.ToListEmptyWhenNull();

            if (componenteEmpresaList.Any())
            {
                return from x in componenteEmpresaList
                    select ProjectedAsDto(x);
            }

            IEnumerable<ComponenteMontagemDto> componenteEmpresaNullList = new List<ComponenteMontagemDtoNull>();

            return componenteEmpresaNullList;
        }
    }
}
