/*
 * Passes an order through a static slot rather than through the event instance: Solicitar stores
 * the order and returns an empty event, and a handler later takes it with RetirarPedidoPendente.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;

namespace Otus.Infraestrutura.Events
{
    public class FaturarPedidoIfoodPdvEvent
    {
        /// <summary>
        /// One slot shared by every instance, so a second Solicitar before retrieval overwrites the
        /// first order.
        /// </summary>
        private static PedidoIfoodDto _pedidoPendente;
        private FaturarPedidoIfoodPdvEvent() { }

        public static FaturarPedidoIfoodPdvEvent Solicitar(PedidoIfoodDto pedidoIfood)
        {
            _pedidoPendente = pedidoIfood;
            return new FaturarPedidoIfoodPdvEvent();
        }

        public static bool PossuiPedidoPendente => _pedidoPendente != null;

        /// <summary>
        /// Reading and clearing together means a second call returns null until Solicitar runs
        /// again.
        /// </summary>
        public static PedidoIfoodDto RetirarPedidoPendente()
        {
            PedidoIfoodDto pedidoPendente = _pedidoPendente;
            _pedidoPendente = null;
            return pedidoPendente;
        }
    }
}
