/*
 * Periodically sends the sales data of each active issuing company (Emitente) to the Scanntech
 * API. Start loads the companies once into a static list, runs one synchronization at once on a
 * low-priority thread, and then runs another on each Rx interval tick. For each company whose
 * configuration enables Scanntech, a run sends pending daily closings for past days, then
 * non-cancelled movements, then cancelled ones. Each tracked ObjetoScanntechBase record is then
 * either marked as synchronized or given an error message. Stop disposes the timer and clears the
 * company list, so the next Start queries the companies again.
 */
using MelriRa.Application.Core.Projections.ScanntechProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.Classes;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// Holds no per-run state apart from the busy flag and the timer; the company list is static
    /// and shared by every instance.
    /// </summary>
    public class ScanntechEnviarInformacaoService : IScanntechEnviarInformacaoService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<ObjetoScanntechBase> _objetoScanntechRepositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoScanntechBase> _objetoScanntechRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        /// <summary>
        /// Every dependency is resolved from instanciaService. The separate read and write
        /// repositories for ObjetoScanntechBase both work on the tracking records that the sync
        /// reads and then updates.
        /// </summary>
        public ScanntechEnviarInformacaoService(IInstanciaService instanciaService)
        {
            ScanntechLog.Init();

            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _objetoScanntechRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoScanntechBase>>();
            _objetoScanntechRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ObjetoScanntechBase>>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
        }

        /// <summary>
        /// Static, so it outlives any single instance. It is filled once by CarregarEmpresas and
        /// reset only by Stop.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        /// <summary>
        /// Set while a run is walking the company list. A run that finds it set logs and returns
        /// without doing anything.
        /// </summary>
        private bool _sincronizando;
        /// <summary>
        /// Subscription of the periodic timer. It is disposed before a new one is created, so
        /// calling Start twice leaves one timer running.
        /// </summary>
        private IDisposable _disposable;

        public void Start()
        {
            // Any exception here is swallowed. If loading the companies throws, neither the first
            // run nor the timer is set up.
            try
            {
                CarregarEmpresas();

                // Built once per Start and handed to every run; the projection of each movement
                // receives it.
                var ispbService = new IspbService("https://www.bcb.gov.br/content/estabilidadefinanceira/str1/ParticipantesSTR.csv",
                        "https://downloads.example/downloads/ispb/ParticipantesSTR.csv", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ParticipantesSTR.csv"));

                // Runs one synchronization right away, because the interval below first fires only
                // after a full period.
                ThreadSincronizar(ispbService);

                _disposable?.Dispose();
                // The period is one minute when AmbienteTeste.IsValid and eight hours otherwise.
                // Each tick starts its own thread, and that run returns early if the previous one
                // is still busy.
                _disposable = Observable.Interval(AmbienteTeste.IsValid ? TimeSpan.FromMinutes(1) : TimeSpan.FromHours(8))
                .Subscribe(x =>
                {
                    ThreadSincronizar(ispbService);
                });
            }
            catch (Exception) { }
        }

        private void CarregarEmpresas()
        {
            // Queries only when the list is empty, so repeated Start calls reuse the companies
            // already loaded.
            if (_emitentes.Any())
                return;

            // Takes the active people that match the emitter specification and keeps only those
            // whose runtime type is Emitente.
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa>.Ativo()))
                                                .OfType<Emitente>().ToListEmptyWhenNull();
        }

        private void ThreadSincronizar(IspbService ispbService)
        {
            // Sincronizar is async void, so the thread ends at its first await. The rest of the
            // run continues wherever the awaited tasks resume.
            var thread = new Thread(x => Sincronizar(ispbService)) { Priority = ThreadPriority.Lowest };
            thread.Start();
        }

        /// <summary>
        /// Being async void, nothing can observe its failures, so every exception is caught and
        /// logged here.
        /// </summary>
        private async void Sincronizar(IspbService ispbService)
        {
            try
            {
                if (_sincronizando)
                {
                    ScanntechLog.CriarLog($"Retornou porque está sincronizando");
                    return;
                }

                _sincronizando = true;

                // Companies are processed one after another. SincronizarAsync catches its own
                // exceptions, so one failing company does not stop the ones after it.
                foreach (var emitente in _emitentes)
                    await SincronizarAsync(emitente, ispbService);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog(ex.Message, true);
            }
            finally
            {
                _sincronizando = false;
            }
        }

        /// <summary>
        /// The three steps run in a fixed order. Each step logs and rethrows, so a failure while
        /// sending closings skips this company's movements until the next run.
        /// </summary>
        private async Task SincronizarAsync(Emitente emitente, IspbService ispbService)
        {
            try
            {
                // A null client means Scanntech is disabled for this company, and the company is
                // skipped without logging.
                var api = CriarApi(emitente.Id.ToString());

                if (api.IsNull())
                    return;

                ScanntechLog.CriarLog($"Iniciou sincronização");

                await VerificarFechamentosAsync(api, emitente.Id.ToString());
                await SincronizarMovimentacoesNaoCanceladasAsync(api, emitente.Id.ToString(), ispbService);
                await SincronizarMovimentacoesCanceladasAsync(api, emitente.Id.ToString(), ispbService);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"SincronizarAsync: {ex.Message}", true);
            }
        }

        /// <summary>
        /// Builds the client from the company configuration: user, decrypted password, system
        /// release, three URLs, and a proxy taken from the server configuration.
        /// </summary>
        private ApiScanntechEnviarService CriarApi(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            // Returns null when ScanntechValido is false; SincronizarAsync treats that as "skip
            // this company".
            if (!configuracao.Geral.ScanntechValido)
                return null;

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
            // The null-conditional chain gives a null proxy when the server configuration or its
            // Geral section is missing.
            var webProxy = configuracaoServidor?.Geral?.ObterProxy();

            return new ApiScanntechEnviarService(configuracao.Geral.UsuarioScanntech.Valor, configuracao.Geral.SenhaScanntech.ValorDescifrado,
                                                InformacoesSistema.ObterReleaseSistema(), configuracao.Geral.Url1.Valor,
                                                configuracao.Geral.Url2.Valor, configuracao.Geral.Url3.Valor, webProxy);
        }

        /// <summary>
        /// Sends one closing for each unsynchronized FechamentoDiarioSincronizacaoScanntech record
        /// of the company. The totals are recomputed from the movement tracking records of the same
        /// date and PDV.
        /// </summary>
        private async Task VerificarFechamentosAsync(ApiScanntechEnviarService api, string idEmpresa)
        {
            try
            {
                var fechamentosNaoSincronizados = _objetoScanntechRepositoryRead.Find(ObjetoScanntechSpecifications.PorTipo<FechamentoDiarioSincronizacaoScanntech>(
                                                                    ObjetoScanntechSpecifications.PorEmpresa(ObjetoScanntechSpecifications.PorNaoSincronizado(), idEmpresa.TryParseReferencia())))
                                                                        .ToListEmptyWhenNull();
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                foreach (var fechamentoDiarioNaoSincronizado in fechamentosNaoSincronizados)
                {
                    // Only dates before today are sent. Today's record stays unsynchronized and is
                    // picked up by a later run once the date has passed.
                    if (fechamentoDiarioNaoSincronizado.Data.Date < DateTime.Now.Date)
                    {
                        // Loads every movement record of this company, date and PDV, whether or
                        // not it is synchronized, so the totals cover the whole day.
                        var movimentacoes = _objetoScanntechRepositoryRead.Find(ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(ObjetoScanntechSpecifications.PorNumeroPdv(ObjetoScanntechSpecifications.PorDataIgual(ObjetoScanntechSpecifications.PorEmpresa(idEmpresa.TryParseReferencia()), fechamentoDiarioNaoSincronizado.Data), fechamentoDiarioNaoSincronizado.NumeroPdv)))
                                                                    .OfType<MovimentacaoSincronizacaoScanntech>().ToListEmptyWhenNull();
                        // DistinctBy counts each Referencia once. For example, non-cancelled A
                        // 100, A 100 and B 50 plus cancelled C 30 give totalVendas 150,
                        // totalCancelamentos 30, a reported total of 120, 2 sales and 1
                        // cancellation.
                        var totalVendas = movimentacoes.Where(x => !x.Cancelada).DistinctBy(x => x.Referencia).Sum(x => x.Total);
                        var totalCancelamentos = movimentacoes.Where(x => x.Cancelada).DistinctBy(x => x.Referencia).Sum(x => x.Total);

                        var fechamentoDiario = FechamentoDiarioScanntech.Criar().ComData(fechamentoDiarioNaoSincronizado.Data)
                                        .ComTotalVendas(totalVendas - totalCancelamentos).ComQuantidadeVendas(movimentacoes.Where(x => !x.Cancelada).DistinctBy(x => x.Referencia).Count())
                                        .ComTotalCancelamentos(totalCancelamentos).ComQuantidadeCancelamentos(movimentacoes.Where(x => x.Cancelada).DistinctBy(x => x.Referencia).Count())
                                        .ComIdEmpresaScanntech(configuracao.Geral.CodigoEmpresaScanntech.Valor).ComIdLocal(configuracao.Geral.NumeroLojaScanntech.Valor)
                                        .ComNumeroPdv(fechamentoDiarioNaoSincronizado.NumeroPdv);

                        // The record is marked and saved only after the post returns. If the post
                        // throws, the record stays pending and the rethrow stops the remaining
                        // closings.
                        await api.PostAsync(fechamentoDiario);
                        fechamentoDiarioNaoSincronizado.SetarSincronizado();
                        _objetoScanntechRepositoryWrite.Update(fechamentoDiarioNaoSincronizado);
                        ScanntechLog.CriarLog($"--- Enviou fechamento diário do dia {fechamentoDiarioNaoSincronizado.Data} do PDV {fechamentoDiarioNaoSincronizado.NumeroPdv} ---");
                    }
                }
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"VerificarFechamentos: {ex.Message}", true);
                throw;
            }
        }

        private async Task SincronizarMovimentacoesNaoCanceladasAsync(ApiScanntechEnviarService api, string idEmpresa, IspbService ispbService)
        {
            try
            {
                // Keeps unsynchronized, non-cancelled movement records of the company whose error
                // message is empty. Records that already failed with a stored message are
                // therefore not sent again.
                var movimentacoesSincronizar = _objetoScanntechRepositoryRead.Find(ObjetoScanntechSpecifications.PorMensagemErroVazia(ObjetoScanntechSpecifications.PorNaoCancelada(ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(ObjetoScanntechSpecifications.PorNaoSincronizado(
                                                                                                ObjetoScanntechSpecifications.PorEmpresa(idEmpresa.TryParseReferencia())))))).ToListEmptyWhenNull();
                await SincronizarMovimentacoesAsync(api, idEmpresa, movimentacoesSincronizar, false, ispbService);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"SincronizarMovimentacoesNaoCanceladasAsync: {ex.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Sends the records one by one and walks them in pages of 100.
        /// </summary>
        private async Task SincronizarMovimentacoesAsync(ApiScanntechEnviarService api, string idEmpresa, IEnumerable<ObjetoScanntechBase> movimentacoes, bool canceladas, IspbService ispbService)
        {
            if (!movimentacoes.Any())
            {
                ScanntechLog.CriarLog($"Sem movimentação para transmitir");

                return;
            }

            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            var pagina = 0;

            while (true)
            {
                // With 250 records, pages 0, 1 and 2 yield 100, 100 and 50 items, and page 3 is
                // empty, which ends the loop. Callers pass lists, so re-enumerating them on each
                // page is stable.
                var movimentacoesParaTransmitir = movimentacoes.Skip(pagina * 100).Take(100);

                if (!movimentacoesParaTransmitir.Any())
                    break;

                foreach (var movimentacaoSincronizacao in movimentacoesParaTransmitir)
                {
                    // Referencia holds the ObjectId of the Movimentacao, which is loaded and
                    // projected into the Scanntech format.
                    var movimentacao = ObterMovimentacao(movimentacaoSincronizacao.To<MovimentacaoSincronizacaoScanntech>().Referencia, configuracao, canceladas, ispbService);

                    // A null result means the movement was not found or the projection failed. The
                    // record is left untouched and is tried again on the next run.
                    if (movimentacao.IsNotNull())
                    {
                        try
                        {
                            // Only MovimentacaoScanntechException is handled here. Any other
                            // exception leaves this method, ends the remaining pages, and is
                            // logged and rethrown by the caller.
                            await api.PostAsync(movimentacao);
                            movimentacaoSincronizacao.SetarSincronizado();
                            _objetoScanntechRepositoryWrite.Update(movimentacaoSincronizacao);
                        }
                        catch (MovimentacaoScanntechException mex)
                        {
                            // An empty message gives appErrorCode alone, a message equal to the
                            // code gives the message alone, and otherwise both are joined. For
                            // example, "X" and "E1" give "X E1".
                            var erroRaw = mex.RetornoMovimentacao.IsNull()
                                ? null
                                : mex.RetornoMovimentacao.message.IsNullOrEmpty()
                                ? mex.RetornoMovimentacao.appErrorCode
                                : mex.RetornoMovimentacao.message.Equals(mex.RetornoMovimentacao.appErrorCode)
                                    ? $"{mex.RetornoMovimentacao.message}"
                                    : $"{mex.RetornoMovimentacao.message} {mex.RetornoMovimentacao.appErrorCode}";
                            // Storing a message takes the record out of later queries, because
                            // those require an empty error message.
                            movimentacaoSincronizacao.SetarMensagemErro(mex.RetornoMovimentacao.IsNotNull() ? erroRaw : $"Erro não identificado: {mex.Mensagem}");
                            _objetoScanntechRepositoryWrite.Update(movimentacaoSincronizacao);
                        }
                    }
                }

                pagina++;
            }
        }

        /// <summary>
        /// Any failure while loading or projecting is logged and returns null, so one bad movement
        /// does not stop the batch.
        /// </summary>
        private MovimentacaoScanntech ObterMovimentacao(ObjectId id, Configuracao configuracao, bool canceladas, IspbService ispbService)
        {
            try
            {
                var movimentacao = _movimentacaoRepositoryRead.GetById(id).To<Movimentacao>();

                // The canceladas flag is passed on to the projection, so the same movement can be
                // shaped as a sale or as a cancellation.
                return movimentacao.IsNotNull() ? MovimentacaoProjection.Morfar(movimentacao, configuracao.Geral.CodigoEmpresaScanntech.Valor, configuracao.Geral.NumeroLojaScanntech.Valor, canceladas, ispbService) : null;
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"ObterMovimentacoes: {ex.Message}", true);
                return null;
            }
        }

        private async Task SincronizarMovimentacoesCanceladasAsync(ApiScanntechEnviarService api, string idEmpresa, IspbService ispbService)
        {
            try
            {
                // The same filter as for non-cancelled records, but using PorCancelada; it runs
                // after the non-cancelled pass.
                var movimentacoesSincronizar = _objetoScanntechRepositoryRead.Find(ObjetoScanntechSpecifications.PorMensagemErroVazia(ObjetoScanntechSpecifications.PorCancelada(ObjetoScanntechSpecifications.PorTipo<MovimentacaoSincronizacaoScanntech>(ObjetoScanntechSpecifications.PorNaoSincronizado(
                                                                                                ObjetoScanntechSpecifications.PorEmpresa(idEmpresa.TryParseReferencia())))))).ToListEmptyWhenNull();
                await SincronizarMovimentacoesAsync(api, idEmpresa, movimentacoesSincronizar, true, ispbService);
            }
            catch (Exception ex)
            {
                ScanntechLog.CriarLog($"SincronizarMovimentacoesCanceladasAsync: {ex.Message}", true);
                throw;
            }
        }

        public void Stop()
        {
            try
            {
                // Clears the busy flag, stops further timer ticks, and empties the static company
                // list so the next Start reloads it.
                _sincronizando = false;

                _disposable?.Dispose();
                _disposable = null;

                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch (Exception)
            { }
        }
    }
}
