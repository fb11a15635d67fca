/*
 * Runs a background loop that, for each server configuration with background NFC-e transmission
 * switched on, loads pending consumer electronic invoice movements and either sends contingency
 * ones to the normal environment or queries their situation. Start creates a low-priority thread
 * and an unsignaled event. The loop runs one pass over all configurations, then Pausa waits on
 * that event for the interval. Stop raises the stop flag and signals the event, so the wait ends
 * early and the loop exits at its next check. Failures for a single movement are logged and
 * skipped, but a failure that escapes a pass ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Rejeitado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Rejeitado;

namespace Servidor.Infra.Services
{
    public class EnvioDocumentoFiscalEletronicoService : Interfaces.IEnvioDocumentoFiscalEletronicoService
    {
        /// <summary>
        /// Static, so one event is shared by all instances: Start replaces it, Pausa waits on it
        /// and Stop signals it to cut the wait short.
        /// </summary>
        private static ManualResetEvent _mre;
        /// <summary>
        /// Minutes between passes. Zero means not yet chosen, and Pausa then sets it to 10, or to 1
        /// in the test environment.
        /// </summary>
        private static int _intervalo;
        /// <summary>
        /// Checked at the top of each iteration. Stop sets it so the loop breaks once the current
        /// wait ends.
        /// </summary>
        private bool _parar;
        /// <summary>
        /// True while a pass runs. It is cleared in the finally block and by Stop.
        /// </summary>
        private bool _working;
        private Thread _thread;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IConsultarSituacaoService _consultarSituacaoService;

        public EnvioDocumentoFiscalEletronicoService(Interfaces.IInstanciaService instanciaService)
        {
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
            _consultarSituacaoService = instanciaService.RetornarInstancia<IConsultarSituacaoService>();
        }

        public void Start()
        {
            try
            {
                _thread = new Thread(ThreadSincronizarAsync)
                {
                    Priority = ThreadPriority.Lowest
                };
                _parar = false;
                // Starts unsignaled, so each Pausa waits the full interval unless Stop signals it.
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch (Exception)
            {
            }
        }

        private async void ThreadSincronizarAsync()
        {
            while (true)
            {
                try
                {
                    if (_parar)
                    {
                        break;
                    }
                    if (_working)
                    {
                        Pausa();
                        continue;
                    }
                    _working = true;

                    // Every configuration is visited in turn, and SincronizarAsync returns at once
                    // for those without background transmission.
                    var configuracoes = _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All());
                    foreach (var configuracao in configuracoes)
                    {
                        await SincronizarAsync(configuracao);
                    }
                }
                catch (Exception)
                {
                    // An exception escaping the pass, such as a repository failure, ends the loop
                    // for good, though the finally block still pauses first.
                    break;
                }
                finally
                {
                    _working = false;
                    Pausa();
                }
            }
        }

        private async Task SincronizarAsync(ConfiguracaoServidor configuracao)
        {
            // Only configurations with background NFC-e transmission switched on go further.
            if (!configuracao.NFe.TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano.Valor)
            {
                return;
            }
            var log = new MelriRa.Infrastructure.Crosscutting.Function.GerarLog();
            // Selects the company's active, unconverted NotaFiscalConsumidorEletronica movements
            // emitted in the last 60 days whose situation is none of Concluido, Inutilizado,
            // Cancelado or Denegado.
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorSituacoesExceto(
                MovimentacaoSpecification.ComDataHoraEmissaoMaiorQueData(MovimentacaoSpecification.PorConvertida(MovimentacaoSpecification.PorTipo<NotaFiscalConsumidorEletronica>(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(configuracao.EmpresaReferencia.ToString())), false), DateTime.Now.AddDays(-60)),
                typeof(Concluido),
                typeof(Inutilizado),
                typeof(Cancelado),
                typeof(Denegado)));
            log.GravarLog($"{movimentacoes.Count()} movimentações pendentes");
            foreach (var movimentacao in movimentacoes)
            {
                try
                {
                    /* Não é consultado se consultado hoje */
                    var dataUltimaConsultaSituacao = movimentacao.DataUltimaConsultaSituacao.Date;
                    // Compares dates only. For example, a last query at 09:00 today means the
                    // movement is skipped for the rest of the day, even at 17:00.
                    if (dataUltimaConsultaSituacao.Equals(DateTime.Now.Date))
                    {
                        log.GravarLog($"Movimentação {movimentacao.Numero} não será consultada pois já foi consultada hoje");
                        continue;
                    }

                    /* Se for rejeitado e não for rejeição 204 não será consultado */
                    if (movimentacao.Historicos.Any(x => x.SituacaoMovimentacao.IsExactlyObject<Rejeitado>() && !x.Observacao.Contains("204 - Rejeição")))
                    {
                        log.GravarLog($"Movimentação {movimentacao.Numero} não será consultada pois está rejeitada e não é rejeição 204 - Rejeição");
                        continue;
                    }

                    // The latest history entry drives the waiting-time rules below.
                    var historico = movimentacao.Historicos.LastOrDefault();

                    /* Se estiver aguardando, faz a consulta somente se for mais de 20 minutos */
                    if (historico.SituacaoMovimentacao.IsExactlyObject<Aguardando>() && historico.DataHora.AddMinutes(20) > DateTime.Now)
                    {
                        // Example: a movement that entered Aguardando at 10:00 has a deadline of
                        // 10:20, which is later than 10:15, so it is skipped at 10:15 and queried
                        // at 10:25.
                        log.GravarLog($"Movimentação {movimentacao.Numero} não será consultada pois está aguardando a menos de 20 minutos");
                        continue;
                    }

                    /* Se estiver transmitido, autorizado ou contingência e for há menos de 10 minutos, não consultar */
                    if ((historico.SituacaoMovimentacao.IsExactlyObject<Transmitido>() || historico.SituacaoMovimentacao.IsExactlyObject<Autorizado>() || historico.SituacaoMovimentacao.IsExactlyObject<Contingencia>()) && historico.DataHora.AddMinutes(10) > DateTime.Now)
                    {
                        // Same rule with a 10-minute window, so a movement that entered
                        // Transmitido at 10:00 is skipped until after 10:10.
                        log.GravarLog($"Movimentação {movimentacao.Numero} não será consultada pois está {historico.SituacaoMovimentacao.Descricao} a menos de 10 minutos");
                        continue;
                    }

                    var idEmpresa = movimentacao.EmpresaReferencia;

                    // The identity carries the movement's company and the user name from its
                    // latest history entry.
                    var usuarioIdentity = new UsuarioIdentity(idEmpresa.ToString(), movimentacao.Historicos.LastOrDefault().NomeUsuario);
                    // Contingency movements that still lack a final state are sent to the normal
                    // environment first. Other movements are queried first, and are sent only if
                    // the returned movement now qualifies.
                    if (PodeTransmitirAmbienteNormal(movimentacao))
                    {
                        try
                        {
                            log.GravarLog($"Movimentação {movimentacao.Numero} será transmitida ao ambiente normal");
                            _consultarSituacaoService.EfetivarPreDocumentoComAtualizacao(movimentacao.Id.ToStringEmptyWhenDefault(), configuracao, usuarioIdentity);
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains("Sem conexão com a internet") || ex.Message.Contains("O servidor remoto retornou um erro: (504) Tempo Limite de Gateway"))
                            {
                                // A connectivity or gateway-timeout failure ends the whole pass
                                // for this configuration, and the remaining movements wait for the
                                // next pass.
                                return;
                            }
                            log.GravarLog($"ERRO na movimentação {movimentacao.Numero}. Mensagem: {HelperException.GetLastException(ex)}");
                            // Any other send failure is logged and falls back to querying the
                            // movement's situation.
                            _consultarSituacaoService.ConsultarSituacao(movimentacao.Id.ToStringEmptyWhenDefault(), usuarioIdentity, null);
                            log.GravarLog($"Movimentação {movimentacao.Numero} efetuada a consulta da situação");
                        }
                    }
                    else
                    {
                        var movimentacaoConsultada = _consultarSituacaoService.ConsultarSituacao(movimentacao.Id.ToStringEmptyWhenDefault(), usuarioIdentity, null);
                        log.GravarLog($"Movimentação {movimentacao.Numero} efetuada a consulta da situação");
                        // Checked on the movement returned by the query rather than the one loaded
                        // earlier.
                        if (PodeTransmitirAmbienteNormal(movimentacaoConsultada))
                        {
                            log.GravarLog($"Movimentação {movimentacao.Numero} será transmitida ao ambiente normal");
                            _consultarSituacaoService.EfetivarPreDocumentoComAtualizacao(movimentacao.Id.ToStringEmptyWhenDefault(), configuracao, usuarioIdentity);
                        }
                    }
                }
                catch(Exception excecao)
                {
                    // A failure for one movement is written to both logs, and the loop moves on to
                    // the next movement.
                    log.GravarLog($"ERRO na movimentação {movimentacao.Numero}. Mensagem: {HelperException.GetLastException(excecao)}");
                    LoggerFactory.CreateLog().LogError($"{movimentacao.Tipo} {movimentacao.Id.ToStringEmptyWhenDefault()}: {excecao.Message}", excecao);
                }
                
            }
        }

        /// <summary>
        /// True only when the history has a Contingencia entry and no Concluido, Cancelado or
        /// Denegado entry. For example, Transmitido then Contingencia gives true, while adding
        /// Concluido gives false.
        /// </summary>
        private static bool PodeTransmitirAmbienteNormal(Movimentacao movimentacao)
        {
            if (movimentacao.Historicos.Any(x => x.SituacaoMovimentacao.Is<Contingencia>()))
            {
                if (!movimentacao.Historicos.Any(x => x.SituacaoMovimentacao.Is<Concluido>()))
                {
                    if (!movimentacao.Historicos.Any(x => x.SituacaoMovimentacao.Is<Cancelado>()))
                    {
                        if (!movimentacao.Historicos.Any(x => x.SituacaoMovimentacao.Is<Denegado>()))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static void Pausa()
        {
            // The test environment always uses a one-minute interval.
            if (AmbienteTeste.IsValid)
            {
                _intervalo = 1;
            }
            if (_intervalo == 0)
            {
                _intervalo = 10;
            }
            // Blocks for the interval, or returns as soon as Stop signals the event.
            _mre.WaitOne(TimeSpan.FromMinutes(_intervalo));
        }

        public void Stop()
        {
            try
            {
                _working = false;
                _parar = true;
                // Signalling wakes a pausing loop so that it sees _parar and breaks. The thread
                // then gets three seconds to finish before Abort.
                _mre.Set();
                _thread?.Join(3000);
                _thread?.Abort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A minimal identity passed to the situation service that carries only the company id and
        /// the user name. IsAuthenticated stays false and the roles are empty.
        /// </summary>
        public class UsuarioIdentity : IUsuarioIdentity
        {
            public string AuthenticationType { get; } = string.Empty;
            public string IdEmpresa { get; }
            public string IdToken { get; } = string.Empty;
            public bool IsAuthenticated { get; }
            public string Name { get; } = string.Empty;
            public string NomeUsuario { get; }
            public IReadOnlyDictionary<string, string[]> Roles { get; } = new Dictionary<string, string[]>();
            public string[] RolesEmitente { get; } = new string[]{};

            public UsuarioIdentity(string idEmpresa, string nomeUsuario)
            {
                IdEmpresa = idEmpresa;
                NomeUsuario = nomeUsuario;
            }
        }
    }
}
