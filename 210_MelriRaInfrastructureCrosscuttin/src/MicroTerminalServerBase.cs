/*
 * Manages the terminals of one vendor. Inicializar opens communication through the subclass and,
 * only if that succeeds, polls once per second. Each poll builds terminals from the subclass IP
 * list and starts each valid one whose IP is not yet tracked. Their completed orders are
 * re-raised. Finalizar drains and stops the terminals, disposes the polling and closes
 * communication.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public abstract class MicroTerminalServerBase : IMicroTerminalServer
    {
        private IDisposable _subscriptions;
        public event EventHandler<Pedido> ConcluiuPedidoEvent;
        /// <summary>
        /// Terminals are tracked by IP; a poll can add terminals while Finalizar drains the bag, so
        /// a concurrent collection is used.
        /// </summary>
        private readonly ConcurrentBag<MicroTerminal> _terminais = new ConcurrentBag<MicroTerminal>();
        protected readonly IEnumerable<MtConfiguracao> Configuracoes;

        protected MicroTerminalServerBase(IEnumerable<MtConfiguracao> configuracoes)
        {
            this.Configuracoes = configuracoes;
        }

        public void Inicializar()
        {
            if (this.IniciarComunicacao())
            {
                this._subscriptions = System.Reactive.Linq.Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(x => this.AtualizarTerminais());
            }
        }

        protected void AtualizarTerminais()
        {
            var microTerminalFactory = new MicroTerminalFactory()
                                                .SetarIps(this.ObterListaIps())
                                                .SetarConfiguracoes(this.Configuracoes)
                                                .SetarMicroTerminalServer(this);

            // New instances are built on every poll; those whose IP is already tracked are
            // discarded without being started.
            var microTerminals = microTerminalFactory.Criar().ToListEmptyWhenNull();

            foreach (var microTerminal in microTerminals.Where(t => t.Valido))
            {
                if (this._terminais.Any(x => x.Ip == microTerminal.Ip))
                    continue;

                this._terminais.Add(microTerminal);
                microTerminal.ConcluiuPedidoEvent += this.TerminalOnConcluiuPedidoEvent;
                microTerminal.Start();
            }
        }

        private void TerminalOnConcluiuPedidoEvent(object sender, Pedido pedido)
        {
            this.OnConcluiuPedidoEvent(pedido);
        }

        public void Finalizar()
        {
            // Each terminal taken out is unsubscribed and stopped before the next one is taken.
            while (this._terminais.Any())
            {
                this._terminais.TryTake(out var microTerminal);
                microTerminal.ConcluiuPedidoEvent -= this.TerminalOnConcluiuPedidoEvent;
                microTerminal.Stop();
            }
            this._subscriptions?.Dispose();
            this._subscriptions = null;
            this.FinalizarComunicacao();
        }

        protected virtual void OnConcluiuPedidoEvent(Pedido e)
        {
            this.ConcluiuPedidoEvent?.Invoke(this, e);
        }

        public abstract bool IniciarComunicacao();

        public abstract string[] ObterListaIps();

        public abstract void FinalizarComunicacao();
    }
}
