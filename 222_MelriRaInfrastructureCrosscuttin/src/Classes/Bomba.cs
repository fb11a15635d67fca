/*
 * Models a pump as a set of nozzles and turns their status changes into pump-level communication
 * events. The constructor that takes nozzles copies them into its own list and subscribes to each
 * nozzle's status-change event. Every change then re-evaluates Erro and
 * VoltouComunicacaoFalhaTotal and raises the matching event. The number-only constructor leaves
 * the list empty and subscribes to nothing. Dispose detaches those handlers before disposing each
 * nozzle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    public class Bomba : IBomba
    {
        public event EventHandler PerdeuComunicacaoEvent;
        public event EventHandler VoltouComunicacaoEvent;

        public int Numero { get; }

        /// <summary>
        /// On an empty nozzle list All returns true, so a pump with no nozzles counts as ready.
        /// </summary>
        public bool Pronta => Bicos.All(bico => bico.StatusBico == StatusBico.Parada);

        public bool Erro
        {
            get
            {
                // Requiring some positive Encerrante keeps a pump with no nozzles, where All alone
                // would be true, from counting as in error.
                return Bicos.All(bico => bico.StatusBico == StatusBico.Erro) && Bicos.Any(x => x.Encerrante > 0);
            }
        }

        public bool VoltouComunicacaoFalhaTotal
        {
            get
            {
                // Nozzles in Erro are ignored. For example, one nozzle in Erro plus another with
                // FalhaTotal and EncerranteAtualizado both set gives true.
                return Bicos.Any(bico => bico.StatusBico != StatusBico.Erro && bico.FalhaTotal) 
                    && Bicos
                            .Where(x => x.StatusBico != StatusBico.Erro)
                            .All(x => x.EncerranteAtualizado);
            }
        }

        public IEnumerable<IBico> Bicos { get; }

        public Bomba(int numero)
        {
            Numero = numero;
            Bicos = new List<IBico>();
        }

        public Bomba(int numero, IEnumerable<IBico> bicos)
        {
            Numero = numero;
            Bicos = new List<IBico>(bicos);

            AssinarEventoAlteracaoStatus();
        }

        private void AssinarEventoAlteracaoStatus()
        {
            foreach (var bico in Bicos)
            {
                bico.AlterouStatusDoBicoEvent += BicoOnAlterouStatusDoBicoEvent;
            }
        }

        /// <summary>
        /// The two conditions exclude each other, since Erro needs every nozzle in Erro and the
        /// other needs one that is not. Either event fires again on each later change while its
        /// condition holds.
        /// </summary>
        private void BicoOnAlterouStatusDoBicoEvent(object sender, EventArgs eventArgs)
        {
            if (Erro)
                OnPerdeuComunicacaoEvent();
            if (VoltouComunicacaoFalhaTotal)
                OnVoltouComunicacaoEvent();
        }

        public IEnumerable<ConcentradorNotificacaoPerdaImediata> ObterNotificacoesPerdaImediata()
        {
            // Deferred, one item per nozzle with nulls kept: the nozzle methods run each time the
            // result is enumerated.
            return Bicos.Select(x => x.ObterNotificacaoPerdaImediata());
        }

        public IEnumerable<ConcentradorNotificacao> ObterNotificacoesVoltouComunicacaoFalhaTotal()
        {
            // Also deferred, but nozzles that return null are dropped from the result.
            return Bicos.Select(x => x.ObterNotificacaoVoltouComunicacaoFalhaTotal()).Where(x => x.IsNotNull());
        }

        /// <summary>
        /// Only the first nozzle matching both numbers gets the new price; with no match nothing
        /// happens.
        /// </summary>
        public void AlterarPrecoBico(IBico bico)
        {
            Bicos
                .FirstOrDefault(x => x.NumeroNoConcentrador == bico.NumeroNoConcentrador && x.NumeroNoSoftware == bico.NumeroNoSoftware)?.AlterarPreco(bico.Preco);
        }

        public void Dispose()
        {
            foreach (var bico in Bicos)
            {
                bico.AlterouStatusDoBicoEvent -= BicoOnAlterouStatusDoBicoEvent;
                bico.Dispose();
            }
        }

        protected virtual void OnPerdeuComunicacaoEvent()
        {
            PerdeuComunicacaoEvent?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnVoltouComunicacaoEvent()
        {
            VoltouComunicacaoEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
