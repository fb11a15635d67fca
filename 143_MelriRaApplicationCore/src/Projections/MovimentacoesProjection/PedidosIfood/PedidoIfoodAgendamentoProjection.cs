/*
 * Maps an iFood delivery schedule onto a DTO holding its delivery start and end date-times.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodAgendamentoProjection
    {
        public static PedidoIfoodAgendamentoDto ProjectedAsDto(this Schedule schedule)
        {
            // A null schedule returns an instance of the DtoNull type rather than a null
            // reference.
            return !schedule.IsNull() ? new PedidoIfoodAgendamentoDto
            {
                DataInicio = schedule.deliveryDateTimeStart,
                DataFim = schedule.deliveryDateTimeEnd
            } : new PedidoIfoodAgendamentoDtoNull();
        }
    }
}
