/*
 * Holds a bindable information text. The text can be set permanently or for a fixed time. While
 * the timer runs, AlterarTitulo and LimparTitulo ignore calls, and when it elapses it stops itself
 * and clears the text. The panel lifecycle members do nothing.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Timer = System.Timers.Timer;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class PainelTitulo : BindableBase, IPainelTitulo
    {
        private readonly Timer _timer;

        public PainelTitulo()
        {
            _timer = new Timer();
            // Runs on a timer thread. The timer is disabled first because LimparTitulo clears the
            // text only while the timer is off.
            _timer.Elapsed += (sender, args) =>
            {
                _timer.Enabled = false;
                LimparTitulo();
            };
        }

        #region Informacao

        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }
        #endregion

        /// <summary>
        /// Ignored during a timed title, so a plain update cannot overwrite it.
        /// </summary>
        public void AlterarTitulo(string titulo)
        {
            if (_timer.Enabled)
                return;

            Informacao = titulo;
        }

        public void LimparTitulo()
        {
            if (!_timer.Enabled)
                Informacao = string.Empty;
        }

        /// <summary>
        /// Stops any countdown so that the clear always takes effect.
        /// </summary>
        public void ForcarLimparTitulo()
        {
            _timer.Enabled = false;
            LimparTitulo();
        }

        /// <summary>
        /// Stops a running timer first so AlterarTitulo is not blocked; a new call replaces the
        /// previous countdown. With segundos 5, the interval becomes 5000 ms.
        /// </summary>
        public void AlterarTituloTimer(string titulo, double segundos = 5)
        {
            if (_timer.Enabled)
                _timer.Enabled = false;

            AlterarTitulo(titulo);

            _timer.Interval = TimeSpan.FromSeconds(segundos).TotalMilliseconds;
            _timer.Enabled = true;
        }

        public static PainelTitulo Criar()
        {
            return new PainelTitulo();
        }

        #region IPainelSeletorDireito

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

        #endregion
    }
}
