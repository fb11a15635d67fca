using System;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Interfaces
{
    /// <summary>
    /// Contract for a micro-terminal server. Inicializar and Finalizar bracket the communication,
    /// and ConcluiuPedidoEvent carries the finished Pedido as its event argument.
    /// </summary>
    public interface IMicroTerminalServer
    {
        /// <summary>
        /// Inicializar a comunicação com o micro-terminal
        /// </summary>
        void Inicializar();

        /// <summary>
        /// Finalizar a comunicação com o micro-terminal
        /// </summary>
        void Finalizar();

        /// <summary>
        /// Evento que é disparado quando o pedido foi concluido pelo cliente
        /// </summary>
        event EventHandler<Pedido> ConcluiuPedidoEvent;
    }
}
