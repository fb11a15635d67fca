/*
 * Combines three vendor-specific terminal servers built from the same configurations and re-raises
 * their completed orders as its own event. Inicializar subscribes to each server and starts it;
 * Finalizar unsubscribes, stops each server and empties the list. After Finalizar, a later
 * Inicializar therefore has no servers to start.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Gertec;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.WillTech;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalServer
    {
        public event EventHandler<Pedido> ConcluiuPedidoEvent;

        /// <summary>
        /// Filled only in the constructor and emptied by Finalizar.
        /// </summary>
        private readonly IList<IMicroTerminalServer> _microTerminalServers = new List<IMicroTerminalServer>();

        public MicroTerminalServer(IEnumerable<MtConfiguracao> configuracoes)
        {
            this._microTerminalServers.Add(new GertecMicroTerminalServer(configuracoes));
            this._microTerminalServers.Add(new BematechMicroTerminalServer(configuracoes));
            this._microTerminalServers.Add(new WillTechMicroTerminalServer(configuracoes));
        }

        public void Inicializar()
        {
            foreach (var microTerminalServer in this._microTerminalServers)
            {
                // The handler is attached before Inicializar, so orders completed once a server
                // starts reach this handler.
                microTerminalServer.ConcluiuPedidoEvent += this.MicroTerminalServerOnConcluiuPedidoEvent;
                microTerminalServer.Inicializar();
            }
        }

        /// <summary>
        /// Forwards the order, with this aggregate as the sender instead of the vendor server.
        /// </summary>
        private void MicroTerminalServerOnConcluiuPedidoEvent(object sender, Pedido pedido)
        {
            this.OnConcluiuPedidoEvent(pedido);
        }

        public void Finalizar()
        {
            foreach (var microTerminalServer in this._microTerminalServers)
            {
                microTerminalServer.ConcluiuPedidoEvent -= this.MicroTerminalServerOnConcluiuPedidoEvent;
                microTerminalServer.Finalizar();
            }
            this._microTerminalServers.Clear();
        }

        protected virtual void OnConcluiuPedidoEvent(Pedido e)
        {
            this.ConcluiuPedidoEvent?.Invoke(this, e);
        }
    }
}
