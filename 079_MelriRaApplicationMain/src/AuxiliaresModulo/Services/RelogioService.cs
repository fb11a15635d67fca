/*
 * Keeps a clock value that does not fall behind the last date recorded under a local-machine
 * registry key. At start, if the system date is earlier than the stored date, DataHora is pinned
 * to the stored date and no timer runs. Otherwise a one-second timer copies system time into
 * DataHora and rewrites the stored date when the day changes. A "guacamole" command-line argument
 * disables the pinning.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Security.AccessControl;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class RelogioService : IRelogioService
    {
        /// <summary>
        /// Interval subscription, null until Iniciar reaches the timer.
        /// </summary>
        IDisposable _disposable;
        private bool _demonstrativo = false;

        public DateTime DataHora { get; set; }

        /// <summary>
        /// Iniciar runs on each ServicoIniciadoEvent, with demonstration mode re-read from the
        /// command line first.
        /// </summary>
        public RelogioService(IEventPublisher eventPublisher)
        {
            eventPublisher.GetEvent<ServicoIniciadoEvent>()
                          .Subscribe(x =>
                          {
                              _demonstrativo = Environment.GetCommandLineArgs().Any(i => i.Equals("guacamole"));
                              Iniciar();
                          });
        }

        public void Iniciar()
        {
            using (var registryKey = SuiteZenrizo.RegistroLocalMachine().OpenSubKey(SuiteZenrizo.RegistroTicksNoWindows(), RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
            {
                if (registryKey == null)
                {
                    DataHora = DateTime.Now;
                    GravarTicksNoRegistro();
                }
                else
                {
                    long ticks;
                    // If parsing fails, ticks stays 0, giving year 1, which never exceeds today,
                    // so the current-time branch runs.
                    long.TryParse(registryKey.GetValue("Ticks").ToString(), out ticks);
                    var dataRuim = new DateTime(ticks).Date;

                    if (DateTime.Now.Date < dataRuim && !_demonstrativo)
                    {
                        // Returning here leaves DataHora fixed for the service's life, since no
                        // timer starts.
                        DataHora = dataRuim;
                        return;
                    }

                    DataHora = DateTime.Now;
                    GravarTicksNoRegistro();
                }
            }

            _disposable = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(x =>
            {
                IncrementarRelogio();
            });
        }
        
        private void IncrementarRelogio()
        {
            var dataHoraAtual = DateTime.Now;
            // In demonstration mode DataHora stays at its start value, and a system clock set back
            // below DataHora's date also leaves it unchanged.
            if (DataHora.Date > dataHoraAtual.Date || _demonstrativo)
                return;

            var diaInicial = DataHora.Day;
            DataHora = dataHoraAtual;

            // Written only on a day change: 23:59:59 on day 5 then 00:00:00 on day 6 compares 5
            // with 6 and writes.
            if (diaInicial == DataHora.Day)
                return;

            GravarTicksNoRegistro();
        }

        private void GravarTicksNoRegistro()
        {
            using (var registryKey = SuiteZenrizo.RegistroLocalMachine().CreateSubKey(SuiteZenrizo.RegistroTicksNoWindows(), RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (registryKey == null)
                    return;

                // Only the date part is stored, as a decimal tick string that Iniciar parses back.
                registryKey.SetValue(@"Ticks", DataHora.Date.Ticks.ToString(), RegistryValueKind.String);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so the subscription is released only by a call with
            // true.
            if (!disposing)
                return;

            _disposable?.Dispose();
            _disposable = null;
        }

        ~RelogioService()
        {
            Dispose(false);
        }
    }
}
