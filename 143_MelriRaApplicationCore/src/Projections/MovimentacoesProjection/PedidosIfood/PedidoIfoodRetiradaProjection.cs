/*
 * Maps an iFood takeout block to a PedidoIfoodRetiradaDto holding the pickup mode from
 * ObterModoRetirada and the takeout time. When no takeout block is present, it returns a
 * PedidoIfoodRetiradaDtoNull.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodRetiradaProjection
    {
        public static PedidoIfoodRetiradaDto ProjectedAsDto(this Takeout retirada)
        {
            if (!HelperObject.IsNull(retirada))
            {
                return new PedidoIfoodRetiradaDto
                {
                    Modo = HelperString.ToStringEmptyWhenNull(retirada.ObterModoRetirada()),
                    DataHora = retirada.takeoutDateTime
                };
            }
            else
            {
                // Stands in for a missing takeout block, so the order DTO's Retirada is never
                // null.
                return new PedidoIfoodRetiradaDtoNull();
            }
        }
    }
}
