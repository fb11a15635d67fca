/*
 * Flattens one sale-order item into the mobile DTO, copying product details, quantities, prices
 * and discounts.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ItemPedidoVendaMobileProjection
    {
        public static PedidoVendaItemMobileDto ProjectedAsItemMobileDto(this IItemSaidaProduto item)
        {
            // Item, ProdutoServico and UnidadeMedida are dereferenced without checks, so all must
            // be non-null. A null TabelaPreco makes the null-conditional yield null, and the
            // coalesce turns that into an empty string.
            var pedidoVendaItemMobileDto = new PedidoVendaItemMobileDto()
            {
                Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                Quantidade = item.Quantidade,
                Cancelado = item.Cancelado,
                Codigo = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                PrecoUnitario = item.PrecoUnitario,
                Numero = item.Numero,
                ProdutoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                Observacao = item.Observacao.ToStringEmptyWhenNull(),
                UnidadeMedida = item.ProdutoServico.UnidadeMedida.Sigla,
                TabelaPrecoReferencia = item.TabelaPreco?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
            };

            // Totals and discounts are set after the initializer. DescontoCalculado takes the
            // item's DescontoProporcional value.
            pedidoVendaItemMobileDto.Total = item.Total;
            pedidoVendaItemMobileDto.DescontoCalculado = item.DescontoProporcional;
            pedidoVendaItemMobileDto.DescontoDigitado = item.DescontoDigitado;

            return pedidoVendaItemMobileDto;
        }

    }
}
