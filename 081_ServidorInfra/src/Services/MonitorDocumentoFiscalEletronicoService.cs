/*
 * Runs a background thread that checks each active issuing company every few minutes for three
 * things: fiscal movements with pending issues, gaps in document numbering, and Scanntech sync
 * records that failed with an error. For anything it finds, it publishes a notification message
 * through the event publisher. Start loads the companies once into a static list and then launches
 * the thread. The thread calls the three checks for each company in turn and then waits on a
 * static ManualResetEvent. Stop raises the stop flag, signals that event so the wait ends early,
 * waits for the thread, and clears the company list so the next Start reloads it.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Event;

namespace Servidor.Infra.Services
{
    public class MonitorDocumentoFiscalEletronicoService : IMonitorDocumentoFiscalEletronicoService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<ObjetoScanntechBase> _objetoScanntechRepositoryRead;
        /// <summary>
        /// Static, so every instance shares the loaded companies. CarregarEmpresas skips the query
        /// while this holds any entry, and Stop resets it to empty.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        private Thread _thread;
        /// <summary>
        /// Minutes between passes. It is public and static so it can be set from outside, and Pausa
        /// treats 0 as the 10-minute default.
        /// </summary>
        public static int Intervalo = 0;
        /// <summary>
        /// Static and recreated by each Start. Stop signals it so a pending wait in Pausa returns
        /// at once instead of running out its interval.
        /// </summary>
        private static ManualResetEvent _mre;

        private bool _parar;
        private bool _sincronizando;

        public MonitorDocumentoFiscalEletronicoService(IEventPublisher eventPublisher, IPessoaRepositoryRead pessoaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryRead<ObjetoScanntechBase> objetoScanntechRepositoryRead)
        {
            _eventPublisher = eventPublisher;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _objetoScanntechRepositoryRead = objetoScanntechRepositoryRead;
        }

        /// <summary>
        /// Companies are loaded before the thread starts, so the first pass already has its list.
        /// Any exception here, including one from the repository, is swallowed, and in that case
        /// the thread is not started.
        /// </summary>
        public void Start()
        {
            try
            {
                CarregarEmpresas();

                _thread = new Thread(ThreadSincronizar) { Priority = ThreadPriority.Lowest };
                _parar = false;
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Queries active people that are issuers and keeps only Emitente instances. A null result
        /// becomes an empty list through ToListEmptyWhenNull.
        /// </summary>
        private void CarregarEmpresas()
        {
            if (_emitentes.Any())
                return;

            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).OfType<Emitente>().ToListEmptyWhenNull();
        }

        private void ThreadSincronizar()
        {
            // Each check catches and logs its own errors. Only an exception outside them reaches
            // the catch below, which ends the loop and with it the thread.
            while (true)
            {
                try
                {
                    // Checked at the top of each pass, so after Stop the loop exits as soon as the
                    // current pass or wait returns.
                    if (_parar)
                        break;

                    if (_sincronizando)
                    {
                        Pausa();
                        continue;
                    }
                    _sincronizando = true;


                    foreach (var emitente in _emitentes)
                    {
                        ValidarMovimentacoes(emitente);
                        ValidarNumeracoesMovimentacoes(emitente);
                        ValidarMovimentacoesScanntech(emitente);
                    }
                }
                catch
                {
                    break;
                }
                finally
                {
                    _sincronizando = false;
                }

                Pausa();
            }
        }

        /// <summary>
        /// In a test environment Intervalo is forced to 3, otherwise a value of 0 becomes 10, and
        /// any other value set from outside is kept. The wait ends early when Stop sets the event.
        /// </summary>
        private static void Pausa()
        {
            if (AmbienteTeste.IsValid)
            {
                Intervalo = 3;
            }

            if (Intervalo == 0)
                Intervalo = 10;

            _mre.WaitOne(TimeSpan.FromMinutes(Intervalo));
        }

        private void ValidarMovimentacoes(Emitente emitente)
        {
            var log = new GerarLog();
            try
            {
                // Covers the window from midnight today to one day after now, for this company's
                // id as text.
                var movimentacoesComPendencia = _movimentacaoRepositoryRead.ObterMovimentacaoComPendencias(DateTime.Now.Date, DateTime.Now.AddDays(1), emitente.Id.ToStringEmptyWhenDefault()).ToListEmptyWhenNull();

                if (movimentacoesComPendencia.Any())
                {
                    log.GravarLog($"Movimentações com pendência: {movimentacoesComPendencia.Count}");
                    Notificar(movimentacoesComPendencia, emitente.Id.ToStringEmptyWhenDefault());
                }
            }
            catch (Exception exception)
            {
                log.GravarLog($"ValidarMovimentacoes: {exception.Message}");
            }
        }

        private void Notificar(IEnumerable<MovimentacaoPendenciaDto> movimentacoesComPendencia, string idEmpresa)
        {
            // The header counts entries per situation. For example, situations A, A, B give the
            // lines "A: 2" and "B: 1".
            var movimentacoesCabecalhoComPendencias = movimentacoesComPendencia.GroupBy(x => x.Situacao).Select(y => $"{y.Key}: {y.Count()}");

            // Builds one detail line per movement. The Motivo part is left out when the reason is
            // null or empty.
            var linhasComPendencias = movimentacoesComPendencia.Select(x =>
             {
                 var motivo = string.IsNullOrEmpty(x.Motivo) ? string.Empty : $"Motivo: {x.Motivo}";
                 return $"Número: {x.Numero.ToStringLeftZero(9)} Tipo: {x.TipoMovimentacao} {motivo}";
             });

            // The first argument joins every movement number with "|", so numbers 15 and 16 give
            // "15|16".
            var notificacao =
            new NotificacaoMensagem(
                string.Join("|", movimentacoesComPendencia.Select(x => x.Numero).ToArray()), 
                "Pendências de hoje",
                $"Movimentações com pendência: {movimentacoesComPendencia.Count()}",
                movimentacoesCabecalhoComPendencias.ToArray().LinhasParaTexto(),
                DateTime.Now,
                idEmpresa,
                TipoMensagemNotificacao.MovimentacoesPendentes,
                linhasComPendencias.ToArray().LinhasParaTexto(),
                "",
                "MovimentacaoSaidaListaView");

            _eventPublisher.Publish(new MensagemRequest(notificacao));
        }

        private void ValidarNumeracoesMovimentacoes(Emitente emitente)
        {
            var log = new GerarLog();
            try
            {
                // Looks back from midnight yesterday up to now, so gaps from the previous day are
                // still reported.
                var movimentacoesComSaltoNumeracao = _movimentacaoRepositoryRead.ObterMovimentacaoComSaltoDeNumeracoes(DateTime.Now.Date.AddDays(-1), DateTime.Now, emitente.Id.ToStringEmptyWhenDefault()).ToListEmptyWhenNull();

                if (movimentacoesComSaltoNumeracao.Any())
                {
                    log.GravarLog($"Número de saltos de numeração encontrados: {movimentacoesComSaltoNumeracao.Count}");
                    NotificarNumeracoes(movimentacoesComSaltoNumeracao, emitente.Id.ToStringEmptyWhenDefault());
                }
            }
            catch (Exception exception)
            {
                log.GravarLog($"ValidarNumeracoesMovimentacoes: {exception.Message}");
            }
        }

        private void NotificarNumeracoes(IEnumerable<MovimentacaoSaltoNumeracaoDto> movimentacoesComSaltoNumeracao, string idEmpresa)
        {
            // Publishes one notification per numbering gap. Each is keyed by previous number, next
            // number, model, series and year joined with "|".
            foreach (var movimentacaoComSaltoNumeracao in movimentacoesComSaltoNumeracao)
            {
                var notificacao =
                new NotificacaoMensagem(
                    $"{movimentacaoComSaltoNumeracao.NumeroAnterior}|" +
                    $"{movimentacaoComSaltoNumeracao.NumeroPosterior}|" +
                    $"{movimentacaoComSaltoNumeracao.Modelo}|" +
                    $"{movimentacaoComSaltoNumeracao.Serie}|" +
                    $"{movimentacaoComSaltoNumeracao.Ano}",
                    "Salto de numeração",
                    string.Empty,
                    $"Tipo de movimentação: {movimentacaoComSaltoNumeracao.TipoMovimentacao}",
                    DateTime.Now,
                    idEmpresa,
                    TipoMensagemNotificacao.SaltoNumeracao,
                    movimentacaoComSaltoNumeracao.Motivo,
                    "",
                    "InutilizacaoFichaAdicionarView");

                _eventPublisher.Publish(new MensagemRequest(notificacao));
            }
        }

        private void ValidarMovimentacoesScanntech(Emitente emitente)
        {
            var log = new GerarLog();
            try
            {
                // Specifications nest from the inside out: records of this company, not yet
                // synchronized, of type MovimentacaoSincronizacaoScanntech, with an error message
                // filled in.
                var pendentes =
                    _objetoScanntechRepositoryRead.Find(
                        ObjetoScanntechSpecifications.PorMensagemErroPreenchida(
                            ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(
                                ObjetoScanntechSpecifications.PorNaoSincronizado(
                                    ObjetoScanntechSpecifications.PorEmpresa(emitente.Id))))).ToListEmptyWhenNull();

                if (pendentes.Any())
                    Notificar(pendentes.OfType<MovimentacaoSincronizacaoScanntech>(), emitente.Id.ToString());
            }
            catch (Exception exception)
            {
                log.GravarLog($"SincronizarAsync: {exception.Message}");
            }
        }

        private void Notificar(IEnumerable<MovimentacaoSincronizacaoScanntech> movimentacoes, string idEmpresa)
        {
            // The header counts records per error message. Each detail line names the message once
            // and then lists all of its numbers joined with "/". For example, two records with
            // message E and numbers 7 and 9 give a single line for E showing both numbers.
            var movimentacoesCabecalhoComPendencias = movimentacoes.GroupBy(x => x.MensagemErro).Select(y => $"{y.Key}: {y.Count()}");

            var linhasComPendencias = movimentacoes.GroupBy(x => x.MensagemErro).Select(x =>
            {
                var motivo = $"Motivo: {x.FirstOrDefault().MensagemErro}";
                var numero = string.Join("/", x.Select(y => y.Numero.ToStringLeftZero(9)));
                return $"{motivo} Número(s): {numero}";
            });

            var notificacao =
            new NotificacaoMensagem(
                string.Join("|", movimentacoes.Select(x => x.Referencia).ToArray()), 
                "Pendências Scanntech",
                $"Movimentações com pendência: {movimentacoes.Count()}",
                movimentacoesCabecalhoComPendencias.ToArray().LinhasParaTexto(),
                DateTime.Now,
                idEmpresa,
                TipoMensagemNotificacao.ScanntechImportacaoMovimentacaoErro,
                linhasComPendencias.ToArray().LinhasParaTexto(),
                "",
                "GestaoSincronizacaoScanntechFichaView");

            _eventPublisher.Publish(new MensagemRequest(notificacao));
        }

        /// <summary>
        /// The flag is set before the event is signaled so the woken thread sees it and exits. The
        /// thread gets up to 3000 ms before Abort, and the company list is cleared so the next
        /// Start queries the repository again. Any error here is swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _sincronizando = false;
                _parar = true;
                _mre.Set();
                _thread?.Join(3000);
                _thread?.Abort();
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch
            {
                // ignored
            }
        }
    }
}
