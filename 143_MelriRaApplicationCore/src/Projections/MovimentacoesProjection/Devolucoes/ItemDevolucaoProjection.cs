/*
 * Converts returned items between the ItemDevolucao domain type and ItemDevolucaoDto, singly and
 * as collections. The DTO is enriched with code, description, unit, sale stock and seller, read
 * from the linked sale item when one is loaded. When reversing, only the item's own stored fields
 * are read back.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class ItemDevolucaoProjection
    {
        /// <summary>
        /// Codigo and Descricao come from the linked item's product when ItemMovimentacao is
        /// present, and otherwise from the values stored on the devolution item. Missing links give
        /// an EstoqueDtoNull for EstoqueVenda and empty strings for the unit and seller fields.
        /// NomeVendedor is filled only when the linked item converts to IItemSaidaProduto.
        /// </summary>
        public static ItemDevolucaoDto ProjectedAsDto(this ItemDevolucao item) =>
            new ItemDevolucaoDto()
            {
                PrecoUnitario = item.PrecoUnitario,
                NumeroItem = item.NumeroItem,
                Cancelado = item.Cancelado,
                Estoque = item.Estoque.ProjectedAsDto(),
                Codigo =  item.ItemMovimentacao.IsNotNull()? item.ItemMovimentacao.ProdutoServico.CodigoInterno: item.CodigoInterno.ToStringEmptyWhenNull(),
                Descricao =  item.ItemMovimentacao.IsNotNull()? item.ItemMovimentacao.ProdutoServico.Descricao: item.Descricao.ToStringEmptyWhenNull(),
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenNull(),
                EstoqueVenda = item.ItemMovimentacao?.EstoqueMovimentacao?.ProjectedAsDto() ?? new Main.Dto.Cadastros.ProdutosServicos.EstoqueDtoNull(),
                Unidade = item.ItemMovimentacao?.ProdutoServico?.UnidadeMedida?.Sigla ?? string.Empty,
                VendedorReferencia = item.ItemMovimentacao?.VendedorReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                NomeVendedor = item.ItemMovimentacao.To<IItemSaidaProduto>()?.Vendedor?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                PrecoUnitarioGerarCredito = item.PrecoUnitarioGerarCredito,
                NumeroDocumento = item.NumeroDocumento,
                MovimentacaoReferencia = item.MovimentacaoReferencia.ToStringEmptyWhenNull()
            };
              
        /// <summary>
        /// Null or empty input gives an empty sequence rather than null.
        /// </summary>
        public static IEnumerable<ItemDevolucaoDto> ProjectedAsCollectionDto(this IEnumerable<ItemDevolucao> itens)
        {
            var transacoes = itens.ToListEmptyWhenNull();
            return !transacoes.Any() ? Enumerable.Empty<ItemDevolucaoDto>() : transacoes.Select(ProjectedAsDto);
        }
            
        /// <summary>
        /// The shown fields are copied back, with Codigo going into CodigoInterno. A rebuilt item
        /// therefore carries its own code and description, which ProjectedAsDto uses when there is
        /// no linked sale item. EstoqueVenda, Unidade and the seller fields are not carried back.
        /// </summary>
        public static ItemDevolucao Morfar(this ItemDevolucaoDto item) => ItemDevolucao.Criar()
            .ComEstoque(item.Estoque.Morfar())
            .ComNumeroItem(item.NumeroItem)
            .ComNumeroDocumento(item.NumeroDocumento)
            .ComMovimentacaoReferencia(item.MovimentacaoReferencia)
            .ComPrecoUnitario(item.PrecoUnitario)
            .ComProdutoServicoEmpresaReferencia(item.ProdutoServicoEmpresaReferencia)
            .ComCancelado(item.Cancelado)
            .ComDescricao(item.Descricao)
            .ComCodigoInterno(item.Codigo)
            .ComPrecoUnitarioGerarCredito(item.PrecoUnitarioGerarCredito);

        /// <summary>
        /// A null or empty DTO list gives an empty item sequence, so the builder never receives
        /// null.
        /// </summary>
        public static IEnumerable<ItemDevolucao> MorfarCollection(this IEnumerable<ItemDevolucaoDto> dtos)
        {
            var lista = dtos.ToListEmptyWhenNull();
            return (!lista.Any() ? Enumerable.Empty<ItemDevolucao>() : lista.Select(Morfar));
        }
    }
}
