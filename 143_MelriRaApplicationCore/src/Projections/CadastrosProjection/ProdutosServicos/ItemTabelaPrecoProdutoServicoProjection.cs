/*
 * Projects price table items into product/service DTOs. Price and commission are copied, while the
 * table reference and description are turned into strings, empty when default or null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ItemTabelaPrecoProdutoServicoProjection
    {
        public static ItemTabelaPrecoProdutoServicoDto ProjectedAsDto(this ItemTabela itemTabelaPreco)
        {
            if (itemTabelaPreco.IsNull() == false)
            {
                return new ItemTabelaPrecoProdutoServicoDto
                {
                    Preco = itemTabelaPreco.Preco,
                    PercentualComissao = itemTabelaPreco.PercentualComissaoItem,
                    TabelaPrecoReferencia = itemTabelaPreco.TabelaPrecoReferencia.ToStringEmptyWhenDefault(),
                    TabelaPrecoDescricao = itemTabelaPreco.TabelaPrecoDescricao.ToStringEmptyWhenNull()
                };
            }
            // A null item projects to the DtoNull subtype, so the projected list keeps one entry
            // for each input element.
            return new ItemTabelaPrecoProdutoServicoDtoNull();
        }

        public static IEnumerable<ItemTabelaPrecoProdutoServicoDto> ProjectedAsCollectionDto(
            this IEnumerable<ItemTabela> itensTabelaPreco)
        {
            var list = itensTabelaPreco.ToListEmptyWhenNull();
            if (list.Any())
                return list.Select(ProjectedAsDto);

            // Empty or null input returns an empty List of the DtoNull type, which covariance lets
            // stand in for a sequence of the base DTO type. Non-empty input is mapped lazily over
            // the copied list.
            IEnumerable<ItemTabelaPrecoProdutoServicoDto> itensNull = new List<ItemTabelaPrecoProdutoServicoDtoNull>();
            return itensNull;
        }
    }
}
