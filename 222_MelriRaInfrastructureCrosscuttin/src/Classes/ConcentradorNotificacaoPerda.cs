using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// Classe que gerencia notificações e contra notificações, utilizado pra notificar perda de comunicação no concentrado
    /// </summary>
    public class ConcentradorNotificacaoPerda : ConcentradorNotificacao
    {
        /// <summary>
        /// Holds the ten-minute timer; disposing it is the only way to stop the timer.
        /// </summary>
        private CompositeDisposable _subscriptionMonitorar;

        /// <summary>
        /// Construtor da classe ConcentradorNotificacao
        /// </summary>
        /// <param name="situacao">Situação do estado de comunicação com o concentrador</param>
        /// <param name="dataHora">Data de notificação da situação</param>
        /// <param name="encerrante">Último encerrante</param>
        /// <param name="numeroBicoSoftware">Número do bico no concentrador</param>
        /// <param name="idBico">Id do bico do Zenrizo</param>
        public ConcentradorNotificacaoPerda(SituacaoComunicacaoConcentrador situacao, DateTime dataHora, decimal encerrante, int numeroBicoSoftware, string idBico) : base(situacao, dataHora, encerrante, numeroBicoSoftware, idBico)
        {
            //Sempre deixa como false inicialmente
            NotificouPerda = false;

            // The timer starts in the constructor, so the countdown begins at creation, not at
            // DataHora.
            var sub = new CompositeDisposable();

            //Aguarda 10 minutos, caso o concentrador ainda esteja sem comunicação, envia um notifica para classe controladora
            sub.Add(Observable.Interval(TimeSpan.FromMinutes(10))
                .Where(x => !NotificouPerda)
                .Do(x =>
                {
                    // Set before raising, so later ticks are filtered out and the alert fires at
                    // most once, at the first tick (10 minutes after creation). Later ticks keep
                    // firing but are ignored until disposal.
                    NotificouPerda = true;

                    //Faz a notificação
                    HelperEvent.RaiseEvent(PerdeuComunicacaoEvent, this, new ConcentradorNotificacaoEventArgs(new ConcentradorNotificacao(Situacao, DataHora, Encerrante, NumeroBicoSoftware, IdBico)));
                })
                .Subscribe());

            // If the object is never disposed, the interval keeps running and keeps the instance
            // alive.
            _subscriptionMonitorar = sub;
        }

        //Evento de perda de comunicação
        public event EventHandler<ConcentradorNotificacaoEventArgs> PerdeuComunicacaoEvent;

        /// <summary>
        /// Libera os recursos utilizado na classe
        /// </summary>
        /// <param name="disposing">Diz se a classe já foi descartada ou não</param>
        public override void Dispose(bool disposing)
        {
            // The Disposed check makes a second Dispose a no-op.
            if (Disposed) return;

            // Only the timer subscription is managed state, so nothing needs releasing when called
            // from a finalizer.
            if (disposing)
            {
                //Libera recursos gerenciados e chama o método Dispose nos objetos utilizados
                _subscriptionMonitorar?.Dispose();
                _subscriptionMonitorar = null;
            }

            // Set here instead of calling base.Dispose, so the base body does not run; keep both
            // in sync if the base gains resources.
            Disposed = true;
        }
    }
}
