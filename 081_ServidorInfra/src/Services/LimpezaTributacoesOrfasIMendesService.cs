/*
 * Calls LimparTributacoesOrfasSaneamentoGradeIMendes once when Start is called. A background loop
 * then wakes every 30 minutes and calls it again, at most once per calendar day, while the local
 * hour is 2, 3 or 4. Stop cancels the loop's token, which ends the wait and the loop. Each run
 * writes its result or its error through GerarLog.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class LimpezaTributacoesOrfasIMendesService : ILimpezaTributacoesOrfasIMendesService
    {
        private readonly IIMendesAppService _iMendesAppService;

        private static readonly TimeSpan IntervaloVerificacao = TimeSpan.FromMinutes(30);
        private const int HoraInicioJanela = 2;
        private const int HoraFimJanela = 5;

        private CancellationTokenSource _cts;
        /// <summary>
        /// MinValue means no run yet. Executar sets this in finally, so a failed run also counts as
        /// that day's run.
        /// </summary>
        private DateTime _dataUltimaExecucao = DateTime.MinValue;

        public LimpezaTributacoesOrfasIMendesService(IIMendesAppService iMendesAppService)
        {
            _iMendesAppService = iMendesAppService;
        }

        public void Start()
        {
            try
            {
                _cts = new CancellationTokenSource();

                Task.Run(() => LoopAsync(_cts.Token), _cts.Token);
            }
            catch
            {
                // ignored
            }
        }

        public void Stop()
        {
            try
            {
                _cts?.Cancel();
            }
            catch
            {
                // ignored
            }
        }

        private async Task LoopAsync(CancellationToken token)
        {
            // This immediate run stamps today's date, so starting the service at 03:00 uses up
            // that night's window and the next run comes the following night.
            Executar();

            while (!token.IsCancellationRequested)
            {
                try
                {
                    await Task.Delay(IntervaloVerificacao, token);
                }
                catch (TaskCanceledException)
                {
                    break;
                }

                // Checked again because cancellation can arrive just as the delay completes.
                if (token.IsCancellationRequested)
                    return;

                var agora = DateTime.Now;
                // The window is hour 2 up to, but not including, 5: a check at 04:59 can run, a
                // check at 05:00 cannot.
                var dentroJanelaHorario = agora.Hour >= HoraInicioJanela && agora.Hour < HoraFimJanela;
                var jaExecutouHoje = _dataUltimaExecucao.Date == agora.Date;
                if (dentroJanelaHorario && !jaExecutouHoje)
                {
                    Executar();
                }
            }
        }

        private void Executar()
        {
            var gerarLog = new GerarLog();

            try
            {
                var resultado = _iMendesAppService.LimparTributacoesOrfasSaneamentoGradeIMendes();

                gerarLog.GravarLog($"Limpeza de tributações órfãs IMendes concluída. {resultado}");
            }
            catch (Exception ex)
            {
                gerarLog.GravarLog($"Limpeza de tributações órfãs IMendes - Erro: {HelperException.GetLastException(ex).Message}");
            }
            finally
            {
                _dataUltimaExecucao = DateTime.Now;
            }
        }
    }
}
