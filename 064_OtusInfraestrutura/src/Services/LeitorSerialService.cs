/*
 * Sets up a serial reader from stored configuration and republishes each string it receives as
 * DadoRecebido on the dispatcher thread. Inicializar may be called again: it first ends the
 * previous reader's communication, and it leaves no reader when the configuration is missing or
 * not enabled. Configurar sets the port settings and the subscription before IniciarComunicacao
 * starts reading. WhenDadoRecebido offers the same event as an observable.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Threading;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LeitorSerial.Classes;
using MelriRa.Infrastructure.Crosscutting.LeitorSerial.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Services
{
    public class LeitorSerialService : ILeitorSerialService
    {
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private ILeitorSerial _leitorSerial;
        public event EventHandler<string> DadoRecebido;

        public LeitorSerialService(IConfiguracaoClientService configuracaoClientService)
        {
            _configuracaoClientService = configuracaoClientService;
        }

        public void Inicializar()
        {
            // Ends the earlier reader before a new one replaces it, so two readers do not hold the
            // port at once.
            _leitorSerial?.TerminarComunicacao();

            var configuracaoLeitorSerial = _configuracaoClientService.ObterConfiguracao()?.LeitorSerial;
            // A missing configuration and a disabled reader are treated alike: the reader is
            // cleared and nothing starts.
            if (configuracaoLeitorSerial == null || !configuracaoLeitorSerial.LeitorSerialConfigurado)
            {
                _leitorSerial = null;
                return;
            }

            _leitorSerial = Criar();
            Configurar(configuracaoLeitorSerial, _leitorSerial);
            _leitorSerial.IniciarComunicacao();
        }

        private ILeitorSerial Criar()
        {
            return new LeitorSerialDefault();
        }

        private void Configurar(ConfiguracaoLeitorSerial configuracaoLeitorSerial, ILeitorSerial leitorSerial)
        {
            leitorSerial.Porta = configuracaoLeitorSerial.Serial.Porta;
            leitorSerial.BaudRate = configuracaoLeitorSerial.Serial.BitsPorSegundo;
            leitorSerial.DataBits = configuracaoLeitorSerial.Serial.BitsDeDado;
            leitorSerial.Parity = configuracaoLeitorSerial.Serial.RetornarParity();
            leitorSerial.StopBits = configuracaoLeitorSerial.Serial.RetornarStopBits();
            leitorSerial.TimeOut = configuracaoLeitorSerial.Serial.TempoLimiteDeEspera;
            // The new DispatcherSynchronizationContext uses the dispatcher of the thread running
            // Inicializar, so handlers run on that thread.
            leitorSerial.WhenDadoRecebido.ObserveOn(new DispatcherSynchronizationContext()).Subscribe(OnDadoRecebido);
        }

        /// <summary>
        /// Each access builds a new observable, and subscribing adds a handler to DadoRecebido
        /// while disposing that subscription removes it again.
        /// </summary>
        public IObservable<string> WhenDadoRecebido => Observable.FromEventPattern<EventHandler<string>, string>(manipulador => DadoRecebido += manipulador, manipulador => DadoRecebido -= manipulador).Select(x => x.EventArgs);

        protected virtual void OnDadoRecebido(string e)
        {
            DadoRecebido?.Invoke(this, e);
        }
    }
}
