/*
 * Converts price-table items in two ways. Editable item DTOs become ItemTabelaPreco entities
 * through the fluent factory, each stamped with the reference company the caller passes in. Search
 * results of type ItemTabelaPrecoPesquisa become search DTOs. The nested TipoOperacao of a DTO is
 * flattened into separate percentage, discount and calculation-base setters on the factory.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco
{
    public static class ItemTabelaPrecoProjection
    {
        public static ItemTabelaPreco Morfar(this ItemTabelaPrecoDto itemTabelaPrecoDto, string empresaReferencia)
        {
            // A null-object DTO maps to null instead of an entity.
            if (HelperObject.Is<ItemTabelaPrecoDtoNull>(itemTabelaPrecoDto) == false)
            {
                return FluentFactory<ItemTabelaPrecoFactory>.Init()
                    .SetarPrecoReferencia(itemTabelaPrecoDto.PrecoReferencia)
                    .SetarPreco(itemTabelaPrecoDto.Preco)
                    .SetarPercentualComissaoItem(itemTabelaPrecoDto.PercentualComissaoItem)
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarPercentual(itemTabelaPrecoDto.TipoOperacao.Percentual)
                    .SetarTabelaPrecoDesconto(itemTabelaPrecoDto.TipoOperacao.Desconto)
                    .SetarBaseCalculo(itemTabelaPrecoDto.TipoOperacao.BaseCalculoTabelaPreco)
                    .SetarItemSemOperacao(HelperObject.Is<TipoOperacaoDtoNull>(itemTabelaPrecoDto.TipoOperacao))
                    .Criar();
            }

            return null;
        }

        public static System.Collections.Generic.IEnumerable<ItemTabelaPreco> MorfarCollection(
            this System.Collections.Generic.IEnumerable<ItemTabelaPrecoDto> itensTabelaPreco, string empresaReferencia)
        {
            // Null and empty input both return null rather than an empty sequence; otherwise
            // Select is deferred, so each enumeration builds the entities again.
            var itens = itensTabelaPreco.ToListEmptyWhenNull();
            if (itens.Any())
            {
                return itens.Select(x => x.Morfar(empresaReferencia));
            }

            return null;
        }

        public static ItemTabelaPrecoPesquisaDto ProjectedAsDto(this ItemTabelaPrecoPesquisa itemTabelaPreco)
        {
            // itemTabelaPreco is not checked for null. PrecoReferencia becomes a string that is
            // empty when the value is its default, and the description and internal code become
            // empty strings when null.
            return new ItemTabelaPrecoPesquisaDto
            {
                                Preco = itemTabelaPreco.Preco,
                                PrecoReferencia = itemTabelaPreco.PrecoReferencia.ToStringEmptyWhenDefault(),
                                PrecoVenda = itemTabelaPreco.PrecoVenda,
                                PrecoCusto = itemTabelaPreco.PrecoCusto,
                                CustoMedio = itemTabelaPreco.CustoMedio,
                                ProdutoServicoDescricao = itemTabelaPreco.ProdutoServicoDescricao.ToStringEmptyWhenNull(),
                                ProdutoServicoCodigoInterno = itemTabelaPreco.ProdutoServicoCodigoInterno.ToStringEmptyWhenNull(),
                                TipoOperacao = itemTabelaPreco.Operacao.ProjectedAsDto(),
                                PercentualComissaoItem = itemTabelaPreco.PercentualComissaoItem,
            };
        }

        public static System.Collections.Generic.IEnumerable<ItemTabelaPrecoPesquisaDto> ProjectedAsCollectionDto(
            this System.Collections.Generic.IEnumerable<ItemTabelaPrecoPesquisa> itensTabelaPreco
        )
        {
            var itens = itensTabelaPreco.ToListEmptyWhenNull();
            if (itens.Any())
            {
                return itens.Select(ProjectedAsDto);
            }

            // Here null or empty input returns an empty sequence, unlike MorfarCollection, which
            // returns null.
            return Enumerable.Empty<ItemTabelaPrecoPesquisaDto>();
        }
    }
}
