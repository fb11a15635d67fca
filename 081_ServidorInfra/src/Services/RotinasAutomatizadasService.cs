/*
 * Runs a background thread that reads every server configuration once a minute. For configurations
 * with the reserved quantity routine enabled, it asks the maintenance service to adjust reserved
 * quantities when the current time matches one of three configured times. Each pass then runs
 * cashback expiration, at most once per day. Start launches the thread and creates the static wait
 * event. Stop sets the stop flag and signals that event so the one-minute wait ends early.
 */
using MelriRa.Application.Core.Contracts;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting.Function;
using System;
using System.Threading;

namespace Servidor.Infra.Services
{
    public class RotinasAutomatizadasService : Interfaces.IRotinasAutomatizadasService
    {
        private readonly Interfaces.IManutencaoService _manutencaoService;
        private static ManualResetEvent _mre;
        private bool _parar;
        private bool _working;
        private Thread _thread;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly ICashbackExpiracaoAppService _cashbackExpiracaoAppService;
        /// <summary>
        /// Stays at DateTime.MinValue until a run succeeds, so the first pass after start always
        /// tries the cashback expiration.
        /// </summary>
        private DateTime _ultimaExpiracaoCashback;

        /// <summary>
        /// Both the repository and the cashback service are resolved through the instance service
        /// here and kept in readonly fields.
        /// </summary>
        public RotinasAutomatizadasService(Interfaces.IInstanciaService instanciaService, Interfaces.IManutencaoService manutencaoService)
        {
            _manutencaoService = manutencaoService;
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _cashbackExpiracaoAppService = instanciaService.RetornarInstancia<ICashbackExpiracaoAppService>();
        }

        public void Start()
        {
            try
            {
                _thread = new Thread(ThreadProcessar) { Priority = ThreadPriority.Lowest };
                _parar = false;
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch
            {
                // ignored
            }
        }

        private void ThreadProcessar()
        {
            // An exception from reading the configurations ends the loop and the thread. Processar
            // and the cashback step catch and log their own errors, so a failure inside them does
            // not stop the loop.
            while (true)
            {
                try
                {
                    if (_parar)
                        break;

                    if (_working)
                    {
                        Pausa();
                        continue;
                    }
                    _working = true;

                    foreach (var configuracao in _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All()))
                    {
                        Processar(configuracao);
                    }

                    ProcessarExpiracaoCashbackDiaria();
                }
                catch
                {
                    break;
                }
                finally
                {
                    _working = false;
                }

                Pausa();
            }
        }

        private void Processar(ConfiguracaoServidor configuracao)
        {
            // Configurations without this routine enabled are skipped before any log object is
            // created.
            if (!configuracao.RotinaAutomatizada.ExecutarAjustarQuantidadeReservada)
                return;

            var log = new GerarLog();
            try
            {
                if (ValidarHorario(configuracao.RotinaAutomatizada))
                {
                    _manutencaoService.AjustarQuantidadeReservada();
                }
            }
            catch (Exception exception)
            {
                log.GravarLog($"{exception.Message}");
            }
        }

        private void ProcessarExpiracaoCashbackDiaria()
        {
            // Comparing dates limits the run to once per calendar day. The stamp is set only after
            // success, so a failed run is retried on the next one-minute pass.
            if (_ultimaExpiracaoCashback.Date == DateTime.Now.Date)
                return;

            var log = new GerarLog();
            try
            {
                _cashbackExpiracaoAppService.ProcessarExpiracaoCashback();
                _ultimaExpiracaoCashback = DateTime.Now;
            }
            catch (Exception exception)
            {
                log.GravarLog($"Expiracao de cashback: {exception.Message}");
            }
        }

        /// <summary>
        /// Compares only hour and minute, ignoring seconds, against three configured times. For
        /// example, a configured 14:30 matches anything from 14:30:00 to 14:30:59 and fails at
        /// 14:31.
        /// </summary>
        public bool ValidarHorario(RotinaAutomatizada rotinaAutomatizada)
        {
            if(DateTime.Now.TimeOfDay.Hours.Equals(rotinaAutomatizada.HorarioAjustarQuantidadeReservada.Hour) && DateTime.Now.TimeOfDay.Minutes.Equals(rotinaAutomatizada.HorarioAjustarQuantidadeReservada.Minute))
                return true;

            if (DateTime.Now.TimeOfDay.Hours.Equals(rotinaAutomatizada.SegundoHorarioAjustarQuantidadeReservada.Hour) && DateTime.Now.TimeOfDay.Minutes.Equals(rotinaAutomatizada.SegundoHorarioAjustarQuantidadeReservada.Minute))
                return true;

            if (DateTime.Now.TimeOfDay.Hours.Equals(rotinaAutomatizada.TerceiroHorarioAjustarQuantidadeReservada.Hour) && DateTime.Now.TimeOfDay.Minutes.Equals(rotinaAutomatizada.TerceiroHorarioAjustarQuantidadeReservada.Minute))
                return true;

            return false;
        }

        private static void Pausa()
        {
            // A fixed one-minute wait between passes, so the schedule check in ValidarHorario runs
            // roughly once per minute. Stop sets the event to end the wait early.
            _mre.WaitOne(TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// After signaling, the thread gets up to 3000 ms to finish before Abort is called. Any
        /// error here is swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _working = false;
                _parar = true;
                _mre.Set();
                _thread?.Join(3000);
                _thread?.Abort();
            }
            catch
            {
                // ignored
            }
        }
    }
}
