/*
 * Maps the stock items of a production order between DTOs and two domain types,
 * ItemEstoqueIncluidoOrdemProducao and ItemEstoqueOrdemProducao, both returned as
 * IItemEstoqueOrdemProducao. The DTO's Incluido flag links the two directions: ProjectedAsDto sets
 * it from the item's runtime type, and Morfar reads it back to choose which builder to run. Stock
 * values go through EstoqueProjection each way. The collection methods wrap the single-item
 * methods and materialise their results into lists.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using System.Collections.Generic;
using Dto = MelriRa.Application.Main.Dto;
using Domain = MelriRa.Domain.Main;
using CadastrosProjection = MelriRa.Application.Core.Projections.CadastrosProjection;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao
{
    public static class ItemEstoqueOrdemProducaoProjection
    {
        public static IEnumerable<Domain.Aggregates.IndustriasAgg.OrdensProducao.IItemEstoqueOrdemProducao> MorfarCollection(this IEnumerable<Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDto> itens)
        {
            var itensDto = itens.ToListEmptyWhenNull();

            if(!itensDto.Any()) { return Enumerable.Empty<Domain.Aggregates.IndustriasAgg.OrdensProducao.IItemEstoqueOrdemProducao>(); }

            var result = itensDto.Select(Morfar).ToList();

            return result;
        }

        public static Domain.Aggregates.IndustriasAgg.OrdensProducao.IItemEstoqueOrdemProducao Morfar(this Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDto item)
        {
            // Incluido selects the domain type. For included items the quantity is read from
            // EstoqueSaida.Quantidade, the same stock DTO that is passed to
            // EstoqueProjection.Morfar.
            if (item.Incluido)
            {
                return Domain.Aggregates.IndustriasAgg.OrdensProducao.ItemEstoqueIncluidoOrdemProducao.Criar().ComProdutoReferencia(item.ProdutoReferencia).ComProdutoDescricao(item.ProdutoDescricao).ComUnidadeMedida(item.UnidadeMedida).ComEstoque(CadastrosProjection.ProdutosServicos.EstoqueProjection.Morfar(item.EstoqueSaida, decimal.Zero)).ComQuantidade(item.EstoqueSaida.Quantidade).Build();
            }
            else
            {
                // Non-included items take the linked production order and the substituted product
                // reference from the DTO, but not its description, unit of measure or quantity.
                return Domain.Aggregates.IndustriasAgg.OrdensProducao.ItemEstoqueOrdemProducao.Criar().ComEstoque(CadastrosProjection.ProdutosServicos.EstoqueProjection.Morfar(item.EstoqueSaida, decimal.Zero)).ComProdutoReferencia(item.ProdutoReferencia).ComOrdemProducaoVinculadaReferencia(item.OrdemProducaoVinculadaReferencia).ComOrdemProducaoVinculadaDescricao(item.OrdemProducaoVinculadaDescricao).ComSubstituidoProdutoReferencia(item.SubtituidoProdutoReferencia);
            }
        }

        public static IEnumerable<Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Aggregates.IndustriasAgg.OrdensProducao.IItemEstoqueOrdemProducao> itens)
        {
            var itensDomain = itens.ToListEmptyWhenNull();

            // Empty input yields an empty sequence typed as ItemEstoqueOrdemProducaoDtoNull, which
            // the declared return type accepts through IEnumerable covariance.
            if(!itensDomain.Any()) { return Enumerable.Empty<Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDtoNull>(); }

            var result = itensDomain.Select(ProjectedAsDto).ToList();

            return result;
        }

        public static Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDto ProjectedAsDto(this Domain.Aggregates.IndustriasAgg.OrdensProducao.IItemEstoqueOrdemProducao itemEstoqueOrdemProducao)
        {
            // A null item becomes an ItemEstoqueOrdemProducaoDtoNull instance instead of null,
            // unlike the history projection.
            if (itemEstoqueOrdemProducao.IsNull()) { return new Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDtoNull(); }

            var itemEstoqueDto = new Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDto
            {
                ProdutoReferencia = itemEstoqueOrdemProducao.ProdutoReferencia.ToString(),
                EstoqueSaida = CadastrosProjection.ProdutosServicos.EstoqueProjection.ProjectedAsDto(itemEstoqueOrdemProducao.Estoque),
                ProdutoDescricao = itemEstoqueOrdemProducao.ProdutoDescricao.ToStringEmptyWhenNull(),
                UnidadeMedida = itemEstoqueOrdemProducao.UnidadeMedida.ToStringEmptyWhenNull(),
                QuantidadeNecessaria = itemEstoqueOrdemProducao.Quantidade,
                Estoque = CadastrosProjection.ProdutosServicos.EstoqueProjection.ProjectedAsDto(itemEstoqueOrdemProducao.EstoqueProdutoEmpresa),
                Incluido = itemEstoqueOrdemProducao.Is<Domain.Aggregates.IndustriasAgg.OrdensProducao.ItemEstoqueIncluidoOrdemProducao>()
            };

            itemEstoqueDto.ToText = itemEstoqueOrdemProducao.ToTextRelatorio.ToStringEmptyWhenNull();

            itemEstoqueOrdemProducao.ToDo<Domain.Aggregates.IndustriasAgg.OrdensProducao.ItemEstoqueOrdemProducao>(item =>
            {
                itemEstoqueDto.OrdemProducaoVinculadaDescricao = item.OrdemProducaoVinculadaDescricao.ToStringEmptyWhenNull();
                itemEstoqueDto.OrdemProducaoVinculadaReferencia = item.OrdemProducaoVinculadaReferencia.ToStringEmptyWhenDefault();
                itemEstoqueDto.SubtituidoProdutoReferencia = item.SubstituidoProdutoReferencia.ToStringEmptyWhenDefault();
                itemEstoqueDto.QuantidadeFalta = item.QuantidadeFalta;
            });

            return itemEstoqueDto;
        }
    }
}
