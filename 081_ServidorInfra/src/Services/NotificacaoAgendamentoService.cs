/*
 * Runs a low-priority background thread that, about once a minute, reads the appointments due for
 * notification and publishes one reminder message per appointment through the event publisher.
 * Start creates the thread and a fresh static wait handle, so it must be called before Stop. Stop
 * sets that handle, which wakes the thread out of its wait so it can see the stop flag and exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class NotificacaoAgendamentoService : INotificarAgendamentoService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IAgendamentoRepositoryRead _agendamentoRepositoryRead;
        /// <summary>
        /// Stays null until Start runs; Stop uses null-conditional calls so it still works if Start
        /// was never called.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// Static, so every instance shares it, and each Start replaces it; once set it stays
        /// signaled, so later waits return at once.
        /// </summary>
        private static ManualResetEvent _mre;
        /// <summary>
        /// Written by Stop on the caller's thread and read by the monitor loop at the top of each
        /// pass.
        /// </summary>
        private bool _parar;
        /// <summary>
        /// Marks a pass as in progress; the finally block clears it after each pass, including one
        /// that is skipped.
        /// </summary>
        private bool _monitorando;

        public NotificacaoAgendamentoService(IInstanciaService instanciaService)
        {
            _eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();
            _agendamentoRepositoryRead = instanciaService.RetornarInstancia<IAgendamentoRepositoryRead>();
        }

        public void Start()
        {
            try
            {
                // Lowest priority keeps the minute-by-minute polling from competing with
                // foreground work.
                _thread = new Thread(ThreadMonitorar) { Priority = ThreadPriority.Lowest };
                _parar = false;
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Checks the stop flag, runs one pass, then waits. A failed fetch is logged inside
        /// Monitorar and does not end the loop.
        /// </summary>
        private void ThreadMonitorar()
        {
            while (true)
            {
                try
                {
                    if (_parar) break;

                    if (_monitorando)
                    {
                        Pausa();
                        continue;
                    }

                    _monitorando = true;
                    Monitorar();
                }
                catch (Exception)
                {
                    // Any exception that gets here ends the thread for good; only a new Start
                    // brings it back.
                    break;
                }
                finally
                {
                    _monitorando = false;
                }

                Pausa();
            }
        }

        private static void Pausa()
        {
            // Returns after one minute or as soon as Stop sets the handle, whichever comes first.
            _mre.WaitOne(TimeSpan.FromMinutes(1));
        }

        private void Monitorar()
        {
            try
            {
                var ags = _agendamentoRepositoryRead.ObterAgendamentosNotificacao();
                // If nothing is due, nothing is published for that pass.
                if (ags.Any())
                    Notificar(ags);
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"Monitorar: {e.Message}", true);
            }
        }

        private void Notificar(IEnumerable<Agendamento> agendamentos)
        {
            foreach (var agendamento in agendamentos)
            {
                // Each detail line is added only when its field is filled, so with only a person P
                // and an observation O the detail reads "Pessoa: P\nObservação: O".
                var infoPessoa = string.IsNullOrEmpty(agendamento.PessoaNome) ? string.Empty : $"Pessoa: {agendamento.PessoaNome}\n";
                var infoPet = string.IsNullOrEmpty(agendamento.AnimalNome) ? string.Empty : $"Pet: {agendamento.AnimalNome}\n";
                var infoObs = string.IsNullOrEmpty(agendamento.Observacao) ? string.Empty : $"Observação: {agendamento.Observacao}";

                // The appointment Id is the message key, and the start time is shown formatted
                // through HelperTime.
                var msg = new NotificacaoMensagem(agendamento.Id.ToString(), "Lembre-se do seu agendamento", $"Seu agendamento inicia às: {HelperTime.FormatarHora(agendamento.DataHoraInicial)}", agendamento.Assunto,
                    agendamento.DataHoraInicial, agendamento.EmpresaReferencia.ToString(), TipoMensagemNotificacao.Agendamento, $"{infoPessoa}{infoPet}{infoObs}", "", "AgendamentoFichaAtualizarView",
                    agendamento.UsuarioReferencia.ToString(), false);
                
                _eventPublisher.Publish(new MensagemRequest(msg));
            }
        }

        public void Stop()
        {
            try
            {
                _monitorando = false;
                _parar = true;
                // Wakes the thread if it is waiting so it sees _parar at once instead of up to a
                // minute later.
                _mre.Set();

                // Gives the loop up to three seconds to finish its current pass and exit; any
                // error here is swallowed.
                _thread?.Join(3000);
                _thread?.Abort();
            }
            catch (Exception) {}
        }
    }
}
