/*
 * Runs a background loop that, once started, repeatedly walks the active emitters and pushes
 * pending financial reconciliations through the reconciliation app service, handling up to three
 * emitters at a time. Start creates the cancellation source and launches LoopAsync; Stop cancels
 * it and empties the shared emitter list. Each pass reloads the emitters, reads each emitter's
 * server configuration and skips it unless reconciliation events are enabled, then sends every
 * retryable unreconciled record and writes the outcome back through the write repository. Passes
 * are separated by a delay of Intervalo minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.ConciliacoesBancarias;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services {
    public class ConciliacaoFinanceiraService : IConciliacaoFinanceiraService {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<ConciliacaoFinanceira> _conciliacaoFinanceiraRepositoryRead;
        private readonly IRepositoryBaseWrite<ConciliacaoFinanceira> _conciliacaoFinanceiraRepositoryWrite;
        private readonly IConciliacaoFinanceiraAppService _conciliacaoFinanceiraAppService;

        /// <summary>
        /// Created by Start; its token stops the loop and also cuts short the pause between passes.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// True while a pass runs; if LoopAsync finds it set, it pauses and checks again instead of
        /// starting another pass.
        /// </summary>
        private bool _processando;
        /// <summary>
        /// Static, so it is shared by every instance; CarregarEmpresas replaces it on each pass and
        /// Stop empties it.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        /// <summary>
        /// Minutes between passes. PausaAsync turns 0 into 5 and forces 1 in the test environment.
        /// </summary>
        public static int Intervalo;

        public ConciliacaoFinanceiraService(IPessoaRepositoryRead pessoaRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryRead<ConciliacaoFinanceira> conciliacaoFinanceiraRepositoryRead,
            IRepositoryBaseWrite<ConciliacaoFinanceira> conciliacaoFinanceiraRepositoryWrite,
            IConciliacaoFinanceiraAppService conciliacaoFinanceiraAppService) {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _conciliacaoFinanceiraRepositoryRead = conciliacaoFinanceiraRepositoryRead;
            _conciliacaoFinanceiraRepositoryWrite = conciliacaoFinanceiraRepositoryWrite;
            _conciliacaoFinanceiraAppService = conciliacaoFinanceiraAppService;
        }

        public void Start() {
            try {
                _cts = new CancellationTokenSource();

                // Not awaited, so Start returns at once while the loop runs on the thread pool.
                Task.Run(() => LoopAsync(_cts.Token));
            }
            catch {
                //Ignora todos os erros de validação pois este serviço é complementar, não deve ser afetado por erros na validação dos personalizados do cliente
            }
        }

        public void Stop() {
            try {
                _cts?.Cancel();
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch {
                //Ignora todos os erros de validação pois este serviço é complementar, não deve ser afetado por erros na validação dos personalizados do cliente
            }
        }

        private async Task LoopAsync(CancellationToken token) {
            while (!token.IsCancellationRequested) {
                try {
                    if (_processando) {
                        await PausaAsync(token);
                        continue;
                    }

                    _processando = true;

                    // A fresh semaphore on each pass lets at most three emitters run together; the
                    // others wait in WaitAsync.
                    var semaphore = new SemaphoreSlim(3);

                    CarregarEmpresas();

                    // Select is lazy, so no emitter task starts until Task.WhenAll enumerates the
                    // sequence.
                    var tasks = _emitentes.Select(async emitente => {
                        await semaphore.WaitAsync(token);
                        try { await EnviarNaoConciliadosAsync(emitente); }
                        finally { semaphore.Release(); }
                    });

                    // An exception from any emitter task, including cancellation inside WaitAsync,
                    // reaches the catch below and ends the pass.
                    await Task.WhenAll(tasks);
                }
                catch {
                    //Ignora todos os erros de validação pois este serviço é complementar, não deve ser afetado por erros na validação dos personalizados do cliente
                }
                finally {
                    _processando = false;
                }

                // Outside the try, so a cancellation during this delay throws out of LoopAsync and
                // ends the loop.
                await PausaAsync(token);
            }
        }

        private static Task PausaAsync(CancellationToken token) {
            // Example: in the test environment every pause is 1 minute; otherwise an unset
            // Intervalo of 0 becomes 5, giving a 5-minute pause.
            if (AmbienteTeste.IsValid) Intervalo = 1;
            if (Intervalo == 0) Intervalo = 5;

            return Task.Delay(TimeSpan.FromMinutes(Intervalo), token);
        }

        private void CarregarEmpresas() {
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                                             .OfType<Emitente>()
                                             .ToListEmptyWhenNull();
        }

        private async Task EnviarNaoConciliadosAsync(Emitente emitente) {
            var log = new GerarLog();
            // The server configuration is looked up by the emitter's Id converted to a string.
            ConfiguracaoServidor configuracao = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString());
            if (!configuracao.NFe.EnviarEventosConciliacaoFinanceira) return;

            // Loads the records matched by PorNaoConciliada, then keeps only those whose
            // PodeTentar allows another attempt.
            IEnumerable<ConciliacaoFinanceira> parcelas = _conciliacaoFinanceiraRepositoryRead.Find(ConciliacaoFinanceiraSpecifications.PorNaoConciliada())
                                                                                              .ToListEmptyWhenNull()
                                                                                              .Where(x => x.PodeTentar());
            foreach (ConciliacaoFinanceira conciliacaoFinanceira in parcelas) {
                var conciliacao = conciliacaoFinanceira.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoConciliacaoFinanceira.BaseadaNaMovimentacao;
                // Records are processed one after another. Awaiting the continuation, not the
                // call, hands a failed call to TratarRetorno instead of throwing here.
                await (conciliacao ?
                        _conciliacaoFinanceiraAppService.Conciliar(conciliacaoFinanceira.ParcelaReferencia, configuracao.NFe.GerarNovosCodigosPagamentoNt2020006) :
                        _conciliacaoFinanceiraAppService.EstornarConciliacao(conciliacaoFinanceira.ParcelaReferencia))
                   .ContinueWith(task => {
                                     TratarRetorno(task, conciliacaoFinanceira, log, conciliacao ? "Conciliar" : "EstornarConciliacao");
                                 });
            }
        }

        private void TratarRetorno(Task task, ConciliacaoFinanceira conciliacaoFinanceira,
                                   GerarLog log, string operacao) {
            if (task.IsFaulted) {
                var exception = task.Exception.GetLastException();

                log.GravarLog($"{operacao}: {exception.Message}");
                // A duplicate-event error falls through and is marked reconciled, the same as a
                // success. Any other error is stored with RegistrarFalha and the record stays
                // unreconciled.
                if (exception.GetType().Name != "ExceptionDuplicidadeEvento") {
                    conciliacaoFinanceira.RegistrarFalha(exception.Message);
                    _conciliacaoFinanceiraRepositoryWrite.Update(conciliacaoFinanceira);

                    return;
                }
            }

            // Reached when the task did not fault, or when the fault was a duplicate event.
            conciliacaoFinanceira.SetarConciliado();
            _conciliacaoFinanceiraRepositoryWrite.Update(conciliacaoFinanceira);
        }
    }
}
