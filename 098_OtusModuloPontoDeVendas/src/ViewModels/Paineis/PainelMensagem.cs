/*
 * Keeps a bindable status text (Informacao) and can show a message for a limited time before
 * putting back either a blank or a saved earlier text. A single System.Timers.Timer drives this.
 * While it runs, AlterarMensagem waits, pumping UI events, so that a timed message is not
 * overwritten. When the timer elapses it disables itself and restores _mensagemAnterior through
 * LimparMensagem.
 */
using System;
using System.Timers;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMensagem : BindableBase, IPainelMensagem
    {
        private readonly Timer _timer;
        private string _mensagemAnterior;

        public PainelMensagem()
        {
            _timer = new Timer();
            // The Elapsed handler runs on a thread-pool thread. It must disable the timer before
            // calling LimparMensagem, because that method returns without doing anything while the
            // timer is enabled.
            _timer.Elapsed += (sender,
                args) =>
                {
                    _timer.Enabled = false;
                    LimparMensagem(_mensagemAnterior);
                };
        }

        /// <summary>
        /// Does nothing while a timed message is still showing. Otherwise it sets the text to the
        /// argument, which is empty by default, and forgets the saved message.
        /// </summary>
        public void LimparMensagem(string mensagemAnterior = "")
        {
            if (_timer.Enabled)
                return;
            Informacao = mensagemAnterior;
            _mensagemAnterior = string.Empty;
        }

        public void ForcarLimparMensagem()
        {
            if (_timer.Enabled)
                _timer.Enabled = false;
            // Stopping the timer first lets LimparMensagem run at once and restore the saved
            // message, instead of waiting for the timeout.
            LimparMensagem(_mensagemAnterior);
        }

        public void AlterarMensagem(string mensagem)
        {
            // Prevenir que a mensagem seja interrompida
            while (_timer.Enabled)
            {
                // Blocks the caller in 20 ms steps until the timer ends, processing pending
                // dispatcher work in between so the UI keeps updating.
                System.Threading.Thread.Sleep(20);
                DispatcherHelper.DoEvents();
            }
            Informacao = mensagem;
        }

        public void AlterarMensagemTimer(string titulo, double segundos = 5)
        {
            // AlterarMensagem has already waited for any earlier timer to finish. The seconds are
            // converted to milliseconds, so the default 5 gives an interval of 5000, and the
            // countdown starts when Enabled is set.
            AlterarMensagem(titulo);

            if (_timer.Enabled)
                _timer.Enabled = false;

            _timer.Interval = TimeSpan.FromSeconds(segundos)
                                     .TotalMilliseconds;
            _timer.Enabled = true;

        }

        public void AlterarMensagemTimerComRetornoDaMensagemAnterior(string mensagem, double segundos = 5)
        {
            // Saves the text shown now, so that the elapsed handler restores it instead of
            // blanking the message.
            _mensagemAnterior = Informacao;
            AlterarMensagemTimer(mensagem, segundos);
        }

        public string Informacao
        {
            // DevExpress BindableBase stores the value and raises PropertyChanged when it changes.
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao,
                              value); }
        }

        public static PainelMensagem Criar()
        {
            return new PainelMensagem();
        }

        public void FecharMethod()
        {
        }

        public bool CanFecharMethod()
        {
            return true;
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        public bool PodeVoltar()
        {
            return true;
        }
    }
}
