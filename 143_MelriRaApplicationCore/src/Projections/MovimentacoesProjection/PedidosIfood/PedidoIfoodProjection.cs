/*
 * Assembles a PedidoIfoodDto from a stored PedidoIfood aggregate, mixing fields of its raw iFood
 * payload (Pedido) with the aggregate's own state such as Id, Tipo, Situacao, courier data and the
 * Historicos list. Nested parts are handed to the sibling projection classes in this namespace:
 * vouchers, payments, items, delivery, schedule, indoor consumption, takeout and additional fees.
 * A null aggregate yields a PedidoIfoodDtoNull rather than null. The collection method applies the
 * single projection to every element.
 */
using System.Linq;
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodProjection
    {
        public static PedidoIfoodDto ProjectedAsDto(this PedidoIfood pedidoIfood)
        {
            if (!HelperObject.IsNull(pedidoIfood))
            {
                var dto = new PedidoIfoodDto
                {
                    Id = HelperObject.ToStringOrEmpty(pedidoIfood.Id),
                    Vouchers = PedidoIfoodVoucherProjection.ProjectedAsCollectionDto(pedidoIfood.Pedido.benefits, pedidoIfood.Pedido.items),
                    Tipo = pedidoIfood.Tipo,
                    Pagamentos = PedidoIfoodPagamentoProjection.ProjectedAsDto(pedidoIfood.Pedido.payments),
                    CanalVenda = HelperString.ToStringEmptyWhenNull(pedidoIfood.Pedido.salesChannel),
                    Agendado = pedidoIfood.Pedido.orderTiming.Equals("SCHEDULED"),
                    Subtotal = pedidoIfood.Pedido.total.subTotal,
                    Total = pedidoIfood.Pedido.total.orderAmount,
                    TaxaEntrega = pedidoIfood.Pedido.total.deliveryFee,
                    Descontos = pedidoIfood.Pedido.total.benefits,
                    Acrescimos = pedidoIfood.Pedido.total.additionalFees,
                    Numero = pedidoIfood.Pedido.displayId,
                    IdIfood = HelperString.ToStringEmptyWhenNull(pedidoIfood.Pedido.id),
                    Itens = PedidoIfoodItemProjection.ProjectedAsCollectionDto(pedidoIfood.Pedido.items, HelperIEnumerable.ToListEmptyWhenNull(pedidoIfood.Pedido.benefits)),
                    TelefoneCliente = pedidoIfood.Pedido.customer.phone.ToString(),
                    DocumentoCliente = HelperString.ToStringEmptyWhenNull(pedidoIfood.Pedido.customer.documentNumber),
                    NomeCliente = HelperString.ToStringEmptyWhenNull(pedidoIfood.Pedido.customer.name),
                    QuantidadePedidosNoEstabelecimento = pedidoIfood.Pedido.customer.ordersCountOnMerchant,
                    InformacoesAdicionais = HelperString.ToStringEmptyWhenNull(pedidoIfood.Pedido.extraInfo),
                    Entrega = PedidoIfoodEntregaProjection.ProjectedAsDto(pedidoIfood.Pedido.delivery),
                    Agendamento = PedidoIfoodAgendamentoProjection.ProjectedAsDto(pedidoIfood.Pedido.schedule),
                    ConsumoInterno = PedidoIfoodConsumoInternoProjection.ProjectedAsDto(pedidoIfood.Pedido.indoor),
                    Retirada = PedidoIfoodRetiradaProjection.ProjectedAsDto(pedidoIfood.Pedido.takeout),
                    DataHora = pedidoIfood.Pedido.createdAt,
                    DataHoraInicioPreparo = pedidoIfood.Pedido.preparationStartDateTime,
                    MotivoRejeicao = pedidoIfood.Historicos.FirstOrDefault(x => x.Situacao == Infrastructure.Crosscutting.Enum.SituacaoPedidoIfood.Rejeitado)?.Observacao ?? pedidoIfood.ItensNaoMapeados ?? string.Empty,
                    CobrancasAdicionais = PedidoIfoodCobrancaAdicionalProjection.ProjectedAsCollectionDto(pedidoIfood.Pedido.additionalFees),
                    Situacao = pedidoIfood.Situacao,
                    SolicitadoEntregador = pedidoIfood.SolicitadoEntregador,
                    NomeEntregador = HelperString.ToStringEmptyWhenNull(pedidoIfood.NomeEntregador),
                    Faturado = pedidoIfood.Historicos.Any(x => x.Situacao == Infrastructure.Crosscutting.Enum.SituacaoPedidoIfood.Faturado)
                };
                return dto;
            }
            else
            {
                // Returned in place of null; it stands wherever a PedidoIfoodDto is expected.
                return new PedidoIfoodDtoNull();
            }

        }

        public static IEnumerable<PedidoIfoodDto> ProjectedAsCollectionDto(this IEnumerable<PedidoIfood> itens)
        {
            // ToList projects every order now instead of on each enumeration of the result.
            return HelperIEnumerable.ToListEmptyWhenNull(itens)
                                    .Select(ProjectedAsDto)
                                    .ToList();
        }
    }
}
