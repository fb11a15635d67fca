/*
 * Builds the delivery part of an iFood order DTO. It holds time, mode, observations, the
 * responsible party, the pickup validation code and the address, which the address projection
 * produces.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{

    public static class PedidoIfoodEntregaProjection
    {
        public static PedidoIfoodDeliveryDto ProjectedAsDto(this Delivery delivery)
        {
            return !delivery.IsNull() ? new PedidoIfoodDeliveryDto
            {
                DataHoraEntrega = delivery.deliveryDateTime,
                ModoEntrega = delivery.ObterModoEntrega().ToStringEmptyWhenNull(),
                ObservacoesEntrega = delivery.observations.ToStringEmptyWhenNull(),
                ResponsavelEntrega = delivery.ObterResponsavelEntrega().ToStringEmptyWhenNull(),
                Endereco = delivery.deliveryAddress.ProjectedAsDto(),
                CodigoValidarEntrega = delivery.pickupCode.ToStringEmptyWhenNull(),
            } : new PedidoIfoodDeliveryDtoNull();
        }
    }
}
