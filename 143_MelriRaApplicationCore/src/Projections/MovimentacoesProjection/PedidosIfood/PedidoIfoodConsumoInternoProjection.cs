/*
 * Projects an iFood indoor-consumption record into a DTO with mode, date-time, observations and
 * table. Text fields that are null become empty strings, and a null record yields the DtoNull
 * instance instead of a null reference.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{

    public static class PedidoIfoodConsumoInternoProjection
    {
        public static PedidoIfoodConsumoInternoDto ProjectedAsDto(this Indoor indoor)
        {
            return !indoor.IsNull() ? new PedidoIfoodConsumoInternoDto
            {
                Modo = indoor.ObterModoRetiradaConsumoInterno().ToStringEmptyWhenNull(),
                DataHora = indoor.deliveryDateTime,
                Observacao = indoor.observations.ToStringEmptyWhenNull(),
                Mesa = indoor.table.ToStringEmptyWhenNull()
            } : new PedidoIfoodConsumoInternoDtoNull();
        }
    }
}
